namespace fendeVel.NordeVel.DataAccess
{
    internal partial class WcfService : IServiceProxy
    {
    }
}
