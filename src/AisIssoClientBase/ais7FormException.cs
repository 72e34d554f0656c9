/*
 * Shows an application error to the user and writes the error text to the log when the form is
 * built. It offers two ways out: closing the form, optionally copying the text to the clipboard
 * first, or handing the text to the support site through a page the browser submits.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using AisLog;
using DevExpress.XtraEditors;
using AisModuleCore;

namespace AisIssoClientBase
{
    /// <summary>
    /// Форма отображения ошибки приложения
    /// </summary>
    public partial class ais7FormException : XtraForm
    {
        /// <summary>
        /// Форма отображения ошибки приложения
        /// </summary>
        /// <param name="exData">Техническое сообщение об ошибке</param>
        /// <param name="appName">Наименование приложения</param>
        public ais7FormException(object exData, string appName)
        {
            InitializeComponent();

            this.Text += appName;
            label1.Text = $"В приложении возникла ошибка, которая может привести к его завершению." +
                $" Рекомендуется отправить сведения об ошибке в службу поддержки {appName}." +
                $" При заполнении формы обращения пожалуйста опишите ситуацию, при которой возникло данное сообщение.";

            // A failure while logging is swallowed so the error form still appears.
            try
            {
                aisLogger.Write(exData.ToString(), aisLogItemType.EXCEPTION);
            }
            catch { }
            buttonClose.Click += (sender, e) =>
            {
                // Only Ctrl alone matches; Ctrl+Shift gives a different ModifierKeys value and
                // skips the copy.
                if (ModifierKeys == Keys.Control)
                    Clipboard.SetText(exData.ToString());
                Close();
            };

            buttonSend.Click += (sender, e) =>
            {
                // The page submits itself on load, posting the error text to the support site's
                // NewTask address.
                string file2send = $"<html><body onload=\"document.forms[0].submit()\"><form action=\"{AisModuleCore.aisAppCoordinator.Instance.SupportAddress}/Support/Home/NewTask\" method=\"post\" name=\"NewTask\">";
                // Single quotes are removed because the value attribute is delimited by them.
                file2send += $"<input id='exception' name='exception' type='hidden' value='{exData.ToString().Replace("'", "")}' />";
                file2send += @"</form></body></html>";
                string tempHtmlFile = $@"{aisAppCoordinator.Instance.TempAppDir}\{Path.GetRandomFileName()}.html";
                var sw = new StreamWriter(tempHtmlFile);
                sw.Write(file2send);
                sw.Close();

                // Opens the temporary page with the program the shell associates with .html files.
                Process.Start(tempHtmlFile);
                Close();
            };
        }
    }
}
