/*
 * Declares the delegate type for handlers that receive a selected UserEdit.
 */
namespace fendeVel.PrintDesign
{
    public class ShareEvent
    {
        public delegate void SelectedStyle(UserEdit newStyle);
    }
}
