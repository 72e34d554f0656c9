// Stand-in for the server's callback client module (Ais7ClientModuleCallback.dll), which the client
// downloads at login: it shows each server message to the user.
using AisModuleCore;
using IAis7Connect;
using System.Windows.Forms;

namespace Ais7ClientModuleCallback
{
    public class ais7ClientModuleCallback : aisClientModule
    {
        public void doMessage(aisMessage4User message)
        {
            MessageBox.Show(message.Text, aisAppCoordinator.Instance.AppName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
