using System;
using System.Web;

public class Logger
{
        // Appends a time-stamped line to Log.txt in the site's root.
        public void WriteToFile(string strMessage)
        {
            System.IO.File.AppendAllText(HttpRuntime.AppDomainAppPath + "Log.txt", DateTime.Now + " " + strMessage + Environment.NewLine);
        }
}
