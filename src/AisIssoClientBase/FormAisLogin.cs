/*
 * Runs the login dialog: it lists server addresses remembered in settings, asks the chosen server
 * for its data sets, checks the user and then prepares the client. The constructor and the Shown
 * event fill the data-set list through RefreshConnectList. The Enter key and closing the address
 * drop-down also call RefreshConnectList. buttonOk_Click first checks for an already running
 * instance through a named mutex. It then saves the address order and checks the user, and DoInit
 * downloads and loads client module assemblies from the user application directory. The outcome
 * reaches the caller through DialogResult and the values written to aisAppCoordinator.Instance.
 */
using AisConfig;
using IAis7Connect;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ais7Admin;
using AisLog;
using System.IO;
using System.Reflection;
using System.Threading;
using AisModuleCore;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;

namespace AisIssoClientBase
{
    public partial class FormAisLogin : DevExpress.XtraEditors.XtraForm
    {
        #region Проверка недопустимости повторного запуска приложения
        internal string MutexName
        {
            get
            {
                return string.Format("ABDM_SingleAppBy_{0}_serv_{1}_db{2}",
                    System.Security.Principal.WindowsIdentity.GetCurrent().Name.Replace("\\", "_")
                    , textBoxAddrWCF.Text.Replace("\\", "_").Replace(" ", "_"),
                    DatabaseId);
            }
        }

        /// <summary>
        /// True only when no mutex with MutexName can be opened; a found handle is disposed right
        /// away, because it is used only as a presence test.
        /// </summary>
        private bool canStart
        {
            get
            {
                Mutex mutex = null;
                Mutex.TryOpenExisting(MutexName, out mutex);
                mutex?.Dispose();
                return mutex == null;
            }
        }
        #endregion

        /// <summary>
        /// Для запуска Демонстрационной версии без вводов логинов
        /// </summary>
        private bool Demo = false;

        /// <summary>
        /// Re-entrancy guard for RefreshConnectList: the Application.DoEvents calls inside it can
        /// run KeyUp, CloseUp or Shown handlers that would start a second refresh.
        /// </summary>
        private bool refreshStarted = false;


        public FormAisLogin(bool demo)
        {
            Demo = demo;
            InitializeComponent();

            if (!Demo)
            {
                buttonOk.ToolTip = "Для выполнения входа в систему введите адрес сервера, " +
                    Environment.NewLine + "укажите набор данных и нажмите кнопку \"Вход\"";
                textBoxAddrWCF.ToolTip = "Укажите адрес сервера в локальной сети. " +
                   Environment.NewLine + "Для обновления поля \"Набор данных\" нажмите клавишу \"Ввод\"";
                comboBoxConnects.ToolTip = "Выберите набор данных из списка для работы. " +
                Environment.NewLine + "Для выполнения функций администрирования выберите пункт \"Административный вход\"";

            }


            // Title and description come from the coordinator, overriding the designer texts.
            label3.Text = aisAppCoordinator.Instance.AppName;
            label4.Text = aisAppCoordinator.Instance.AppDescr;
            this.Text = aisAppCoordinator.Instance.AppName;
            // Cancel is the default, so closing the window any way other than a successful login
            // reports Cancel to the caller.
            this.DialogResult = DialogResult.Cancel;

            // Split always yields at least one element, even for an empty setting, so Items[0]
            // below always exists; the first saved host is the most recently used one.
            this.textBoxAddrWCF.Properties.Items.AddRange(Properties.Settings.Default.serverHost.Split(';'));
            this.textBoxAddrWCF.Text = this.textBoxAddrWCF.Properties.Items[0].ToString();
            this.textBoxAddrWCF.CloseUp += (object sender, CloseUpEventArgs e) =>
                RefreshConnectList();
            this.Shown += (object sender, EventArgs e) =>
            {
                // Lets the form paint before the blocking server call that fills the list.
                Application.DoEvents();
                if (!Demo)
                    RefreshConnectList();
            };
            // Reparenting onto the logo picture makes the Transparent back colour show the logo
            // image instead of the form background.
            label1.Parent = pictureBoxLogo;
            label1.BackColor = Color.Transparent;
            label2.Parent = pictureBoxLogo;
            label2.BackColor = Color.Transparent;
            buttonOk.Parent = pictureBoxLogo;
            buttonOk.BackColor = Color.Transparent;
            this.label3.Parent = pictureBoxLogo;
            label3.BackColor = Color.Transparent;
            label4.Parent = pictureBoxLogo;
            label4.BackColor = Color.Transparent;
            pbWarning.Parent = pictureBoxLogo;
            pbWarning.BackColor = Color.Transparent;


            if (Demo)
            {
                this.label1.Visible = false;
                label2.Visible = false;
                pbWarning.Visible = false;
                this.textBoxAddrWCF.Visible = false;
                // In demo mode the address comes from the DemoHost config key, and login is
                // possible at once without a data-set list.
                this.textBoxAddrWCF.Text = aisConfig.keyValue("DemoHost");
                this.comboBoxConnects.Visible = false;
                buttonOk.Enabled = true;
                buttonOk.Focus();
            }
        }

        /// <summary>
        /// Обновить список доступных баз данных для входа
        /// </summary>
        private void RefreshConnectList()
        {
            // Returns without doing anything while a refresh is running or when the address is
            // empty.
            if (refreshStarted) return;
            if (textBoxAddrWCF.Text == "" || textBoxAddrWCF.Text == null) return;
            refreshStarted = true;
            this.Cursor = Cursors.AppStarting;
            comboBoxConnects.Properties.Items.Clear();
            Application.DoEvents();
            try
            {
                // Id of the data set chosen at the last successful login, saved by buttonOk_Click.
                int lastSelected = AisIssoClientBase.Properties.Settings.Default.dbSet;
                IAis7Connect.aisDbSet dSet = null;
                bool hasDefault = false;
                string error;
                aisDbSet[] connects = AisModuleCore.aisAppCoordinator.Instance.GetModule<aisClientStart>().GetConnectList(textBoxAddrWCF.Text, aisAppCoordinator.Instance.Port, out error);
                // A reported error leaves the list empty, so the code after the try disables the
                // button and shows the warning icon.
                if (error != null)
                {
                    MessageBox.Show(error, this.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    foreach (IAis7Connect.aisDbSet connect in connects)
                    {
                        comboBoxConnects.Properties.Items.Add(connect);
                        hasDefault = hasDefault || (connect.Id == 0);
                        if (connect.Id == lastSelected)
                            dSet = connect;
                    }
                    // When nothing was saved before (0) and the server lists an Id 0 set, the last
                    // list item is selected; otherwise the saved Id is matched, falling back to
                    // the first item.
                    if (lastSelected == 0 & hasDefault)
                        dSet = (IAis7Connect.aisDbSet)comboBoxConnects.Properties.Items[comboBoxConnects.Properties.Items.Count - 1];
                    if (dSet != null)
                        comboBoxConnects.SelectedItem = dSet;
                    else
                        comboBoxConnects.SelectedIndex = 0;
                    if (comboBoxConnects.Properties.Items.Count == 0)
                        MessageBox.Show("Сервер по адресу " + textBoxAddrWCF.Text + " не имеет ни одного набора данных.", aisAppCoordinator.Instance.AppName,
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                // Connection failures are logged, and the warning icon's tooltip shows the address
                // that failed.
                buttonOk.Enabled = false;
                pbWarning.Visible = true;

                defaultToolTipController.SetToolTip(pbWarning, "Ошибка подключения к серверу по адресу " + textBoxAddrWCF.Text);
                aisLogger.Write(ex);
                Application.DoEvents();
            }
            // Final control state depends only on the item count, whichever path ran above: with
            // no items the combo and button are disabled and the warning icon is shown.
            comboBoxConnects.Enabled = comboBoxConnects.Properties.Items.Count > 0;
            buttonOk.Enabled = comboBoxConnects.Properties.Items.Count > 0;
            pbWarning.Visible = comboBoxConnects.Properties.Items.Count == 0;
            this.Cursor = Cursors.Arrow;
            refreshStarted = false;
            if (buttonOk.Enabled)
                buttonOk.Focus();
        }

        private void setEnable(bool value)
        {
            this.label1.Enabled = value;
            label2.Enabled = value;
            textBoxAddrWCF.Enabled = value;
            comboBoxConnects.Enabled = value;
            buttonOk.Enabled = value;
            if (buttonOk.Enabled)
                buttonOk.Focus();
        }

        /// <summary>
        /// Demo mode parses the DemoDB config key; otherwise returns the Id of the selected data
        /// set, or -1 when none is selected.
        /// </summary>
        public int DatabaseId
        {
            get
            {
                return Demo ? int.Parse(aisConfig.keyValue("DemoDB")) :
                    comboBoxConnects.SelectedItem != null ?
                        ((IAis7Connect.aisDbSet)comboBoxConnects.SelectedItem).Id : -1;
            }
        }

        public string DatabaseName
        {
            get
            {
                return Demo ? "Демонстрационная" :
                    comboBoxConnects.SelectedItem != null ?
                        ((IAis7Connect.aisDbSet)comboBoxConnects.SelectedItem).Name
                        : "[нет данных]";
            }
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The mutex name includes the current address and data set, so only the same account,
            // server and data set are blocked.
            if (!canStart)
            {
                MessageBox.Show(string.Format("Один экземпляр приложения {0} для работы с выбранным набором данных уже запущен. Повторный запуск приложения не разрешается", aisAppCoordinator.Instance.AppName), aisAppCoordinator.Instance.AppName,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Controls are disabled and repainted during the blocking login; the finally block
            // re-enables them even when DoInit throws, and the exception then leaves this handler.
            setEnable(false);
            Application.DoEvents();
            try
            {
                //Запомнить аресс сервера
                List<string> hosts = new List<string>(this.textBoxAddrWCF.Properties.Items.Cast<string>());
                // Case-insensitive move-to-front: items a;B;c with typed text "b" remove B and
                // give the setting b;a;c.
                int index = hosts.ConvertAll<string>((host) => host.ToLower())
                    .IndexOf(textBoxAddrWCF.Text.ToLower());
                if (index >= 0)
                    hosts.RemoveAt(index);
                hosts.Insert(0, textBoxAddrWCF.Text);
                Properties.Settings.Default.serverHost = string.Join(";", hosts.ToArray());
                Properties.Settings.Default.Save();

                Ais7Admin.CheckUserR checkLoginResult = AisModuleCore.aisAppCoordinator.Instance.GetModule<aisClientStart>().CheckUser(textBoxAddrWCF.Text,
                    aisAppCoordinator.Instance.Port, DatabaseId);
                // An empty Guid means the check failed; an empty ErrorText falls back to the
                // generic bad-credentials message.
                if (checkLoginResult.Id != Guid.Empty)
                {
                    aisLogger.Write("Вход на сервер " + textBoxAddrWCF.Text + ", база данных " + DatabaseName);
                    AisModuleCore.aisAppCoordinator.Instance.ServerHost = textBoxAddrWCF.Text;
                    this.DialogResult = DoInit() ? DialogResult.OK : DialogResult.Cancel;
                    // Applied after DoInit, so in demo mode the coordinator ends with DemoDB
                    // (default 2000) rather than the value DoInit set.
                    if (Demo)
                        AisModuleCore.aisAppCoordinator.Instance.DatabaseId = AisConfig.aisConfig.KeyValue("DemoDB", 2000);
                    // Saved so the next RefreshConnectList preselects this data set.
                    Properties.Settings.Default.dbSet = DatabaseId;
                    Properties.Settings.Default.Save();
                    if (this.DialogResult == DialogResult.OK)
                        AisModuleCore.aisAppCoordinator.Instance.GetModule<aisClientStart>().startMsgTimer();
                    Close();
                }
                else
                    MessageBox.Show(string.IsNullOrEmpty(checkLoginResult.ErrorText) ?
                        "Имя пользователя или пароль не верны или Вы не имеете прав для работы с системой." :
                        checkLoginResult.ErrorText, "Вход в систему",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                setEnable(true);
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Cuts the sequence into chunks of size elements: with 12 items and size 5, index i takes
        /// Skip(5*i).Take(5), giving chunks of 5, 5 and 2, and the empty chunks for i from 3 to 11
        /// are filtered out.
        /// </summary>
        private IEnumerable<IEnumerable<T>> split<T>(IEnumerable<T> arr, int size)
        {
            return arr.Select((s, i) => arr.Skip(i * size).Take(size).ToArray()).Where(a => a.Any()).ToArray();
        }

        /// <summary>
        /// Returns false only when an update was started; failures while downloading or loading
        /// modules throw instead of returning false.
        /// </summary>
        private bool DoInit()
        {
            //Дополнительные действия инициализации, обращения к серверу и пр.                    
            if (aisClientUpdateV3.checkUpdates())
                if (MessageBox.Show(this,
                    "Новая версия программного обеспечения загружена и готова к установке.\nЗапустить автоматическое обновление?", this.Text,
                     MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // If starting the update throws, the error is logged and initialisation goes
                    // on with the current version.
                    try
                    {
                        aisClientUpdateV3.startUpdate();
                        this.Close(); return false;
                    }
                    catch (Exception ex)
                    {
                        aisLogger.Write(ex);
                    }
                }

            aisAppCoordinator.Instance.DatabaseId = this.DatabaseId;
            aisAppCoordinator.Instance.DatabaseName = this.DatabaseName;
            // Runs before the downloads, so they go into the cleared temporary directory.
            aisAppCoordinator.Instance.ClearTempAppDir();

            //Загружаем и монтируем клнтские модули в рабочий каталог с перезаписью или без
            List<string> clientAssemblies = Directory.GetFiles(AisModuleCore.aisAppCoordinator.AppDir, "*.dll").ToList();

            var clModList = aisAppCoordinator.Instance.GetModule<aisClientStart>().ModuleList();
            var files = aisAppCoordinator.Instance.GetModule<aisClientStart>().AssemblyList(clModList);
            var downloaders = new List<AssemblyDownloader>();
            // Each AssemblyDownloader gets at most five distinct assembly names; if any Join
            // returns false, the whole initialisation throws.
            foreach (var arr in split<string>(files.AList.Select((i) => i.name).Distinct(), 5))
            {
                downloaders.Add(new AssemblyDownloader(arr));
            }
            if (downloaders.Any((i) => !i.Join()))
                throw new Exception("Загрузка клиентских модулей выполнена с ошибками. См. лог клиента");

            // Assemblies already present in AppDir are dropped from the list, so only the rest are
            // loaded from UserAppDir.
            files.AList.RemoveAll(item => clientAssemblies.IndexOf(aisAppCoordinator.AppDir + "\\" + item.name) != -1);
            files.SortByModuleID(); //Сортируем по рангу
            var asm = files.AList.ConvertAll<string>((item) => aisAppCoordinator.UserAppDir + "\\" + item.name);
            // Registered before LoadModuleTypes so that dependencies of the loaded modules can be
            // resolved from UserAppDir.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            try
            {
                aisAppCoordinator.Instance.LoadModuleTypes(typeof(aisClientModule), asm, false);
            }
            catch (ReflectionTypeLoadException ex)
            {
                foreach (var exc in ex.LoaderExceptions)
                    aisLogger.Write(exc);
                throw new Exception("Загрузка клиентских модулей выполнена с ошибками. См. лог клиента");
            }
            AppDomain.CurrentDomain.AppendPrivatePath(aisAppCoordinator.UserAppDir);
            // A KeyID of 0 only produces a warning; login still succeeds.
            if (aisAppCoordinator.Instance.KeyID == 0)
            {
                MessageBox.Show("Лицензионный ключ SenseLock не обнаружен. Некоторые функции системы будут недоступны", this.Text,
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return true;
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            if (args.Name.IndexOf(',') > 0)
            {
                string fnamedll = AisModuleCore.aisAppCoordinator.UserAppDir + "\\" + args.Name.Substring(0, args.Name.IndexOf(',')) + ".dll";
                if (File.Exists(fnamedll))
                    return Assembly.LoadFrom(fnamedll);
            }
            else
            {
                string fnamedll = AisModuleCore.aisAppCoordinator.UserAppDir + "\\" + args.Name + ".dll";
                if (File.Exists(fnamedll))
                    return Assembly.LoadFrom(fnamedll);
            }
            return null;
        }

        private void textBoxAddrWCF_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                RefreshConnectList();
        }

        /// <summary>
        /// Enter performs the login and Escape closes the form, each calling the button handler
        /// with null arguments.
        /// </summary>
        private void userNamePass_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                buttonOk_Click(null, null);
            if (e.KeyCode == Keys.Escape)
                buttonCancel_Click(null, null);
        }
    }
}
