/*
 * Declares an empty public class that has no members.
 */
namespace fendeVel.PrincPrintBiz
{
    public class Class1
    {
    }
}
