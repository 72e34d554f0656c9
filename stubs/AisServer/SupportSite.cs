// Stand-in for the support web site (see Program.cs): answers POST /Support/Home/NewTask at the
// configured SupportAddress and records the posted "exception" field in support.log beside the server.
using AisModuleCore;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace AisServer
{
    static class SupportSite
    {
        internal static void Run()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(aisAppCoordinator.Instance.SupportAddress + "/Support/Home/NewTask/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                string exception = HttpUtility.ParseQueryString(body)["exception"];
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "support.log"),
                    $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}{Environment.NewLine}{exception}{Environment.NewLine}");
                Program.Log("Обращение в службу поддержки: " + exception?.Split('\n')[0]);
                byte[] page = Encoding.UTF8.GetBytes("<html><meta charset=\"utf-8\"><body>Обращение зарегистрировано.</body></html>");
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.OutputStream.Write(page, 0, page.Length);
                context.Response.Close();
            }
        }
    }
}
