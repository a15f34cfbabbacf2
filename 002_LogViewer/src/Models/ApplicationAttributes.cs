using System.Reflection;

namespace LogViewer
{
    /// <summary>
    /// Attributes of the running program.
    /// </summary>
    public static class ApplicationAttributes
    {
        /// <summary>
        /// Get the company named by the entry assembly's AssemblyCompany attribute ("" if none).
        /// </summary>
        public static string CompanyName
        {
            get
            {
                Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
                object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                return attributes.Length > 0 ? ((AssemblyCompanyAttribute)attributes[0]).Company : "";
            }
        }
    }
}
