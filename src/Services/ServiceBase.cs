/*
 * Each service instance runs Global.Init as soon as it is constructed.
 */
namespace QPulseWebServices.Services
{
    public class ServiceBase
    {
        internal ServiceBase()
        {
            Global.Init();
        }
    }
}
