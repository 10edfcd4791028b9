using System;
using System.ServiceProcess;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// Brings up the Windows Volume Shadow Copy service through the service control API, so that
    /// snapshots of open files can be taken.
    /// </summary>
    class VSSAPISnapshot
    {
        private const string VSS_SERVICE = "VSS";
        private Util objUtil;

        public VSSAPISnapshot(string localPath, string exePath)
        {
            objUtil = new Util(localPath, exePath);
        }

        /// <summary>
        /// Starts the shadow copy service when it is stopped and waits up to 30 seconds for it to
        /// run; true when it runs.
        /// </summary>
        public bool StartVSSFromAPI()
        {
            try
            {
                using (ServiceController service = new ServiceController(VSS_SERVICE))
                {
                    if (service.Status == ServiceControllerStatus.Stopped)
                    {
                        service.Start();
                    }
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    return true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("VSSAPISnapshot.StartVSSFromAPI: " + ex.Message);
                return false;
            }
        }
    }
}
