/*
 * Base for objects that tell WPF bindings about property changes; derived classes call
 * OnPropertyChanged with the changed property's name.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;

namespace Ixtador.Setup.BA
{
    public abstract class PropertyNotifyBase : INotifyPropertyChanged
    {
        protected PropertyNotifyBase()
        { }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from code compiled without DEBUG.
        /// </summary>
        [Conditional("DEBUG"), DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                if (null == this.GetType().GetProperty(propertyName, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy))
                {
                }
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first, so an unsubscribe between the null check and the call
            // cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (null != handler)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
