using AisModuleCore;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace AisModuleCoreUI
{
    /// <summary>
    /// Координатор интерфейса: главное окно приложения
    /// </summary>
    public class aisUICoordinator
    {
        public static aisUICoordinator Instance { get; } = new aisUICoordinator();

        private Form applicationForm;

        /// <summary>
        /// Главное окно, создаётся при первом обращении (после входа)
        /// </summary>
        public Form ApplicationForm => applicationForm ?? (applicationForm = new XtraForm
        {
            Text = aisAppCoordinator.Instance.AppName + " - " + aisAppCoordinator.Instance.DatabaseName,
            StartPosition = FormStartPosition.CenterScreen
        });
    }
}
