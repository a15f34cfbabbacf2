using System.ComponentModel;
using Lansano.Library.Component.ErrorLog;

namespace LogViewer.Models
{
    /// <summary>
    /// Base of the view models: property change notification and the error log shared by the
    /// view model and the chart control.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private readonly IErrorLog m_errorLog = new Lansano.Library.Component.ErrorLog.ErrorLog();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Get the error log (typed IErrorLog: ErrorLog implements its members explicitly).
        /// </summary>
        public IErrorLog ErrorLog
        {
            get { return m_errorLog; }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
