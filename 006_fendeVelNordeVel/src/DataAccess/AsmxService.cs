namespace fendeVel.NordeVel.DataAccess
{
    internal partial class AsmxService : IServiceProxy
    {
    }
}
