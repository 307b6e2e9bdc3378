using System.Linq;
using System.ComponentModel;
using System.Linq.Expressions;
using System;


namespace UltraWave_Suite.Persistency.BindingHelpers
{
    /// <summary>
    /// Observable Object implements the INotifyProeprtyChanged interface via a helper class PropertySupport
    /// and provides two new methods RaisePropertyChangedEvent(params string[]) and 
    /// RaisePropertyChangedEvent<T>(Expression<Func<T>>[]) which enable notification to more
    /// than one property at a time.
    /// </summary>
    public class ObservableObject : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Raises a PropertyChanged event for the specified propeties
        /// </summary>
        /// <param name="properties">Properties to raise property changed on</param>
        protected virtual void RaisePropertyChanged(params string[] properties)
        {
            VerifyPropertyNames(properties);
            properties.ToList().ForEach(r => RaisePropertyChanged(r));
        }

        /// <summary>
        /// Raises a PropertyChanged event for the property 
        /// represented in the given expression.
        /// </summary>
        /// <typeparam name="T">The type of the property represented in the expression.</typeparam>
        /// <param name="propertyExpressions">The expression representing the property.</param>
        protected virtual void RaisePropertyChanged<T>(params Expression<Func<T>>[] propertyExpressions)
        {
            foreach (Expression<Func<T>> prop in propertyExpressions)
            {
                RaisePropertyChanged(PropertySupport.GetPropertyName<T>(prop));
            }
        }

        protected virtual void RaisePropertyChanged(String propertyName)
        {
            PropertyChangedEventHandler ph = PropertyChanged;
            if (ph != null)
            {
                ph(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void VerifyPropertyNames(params string[] properties)
        {
            // check validity only in debug
#if DEBUG
            foreach (string propName in properties)
            {
                // verify that the property exists on this object
                if (TypeDescriptor.GetProperties(this)[propName] == null)
                {
                    // provide a stacktrace
                    System.Diagnostics.StackTrace t = new System.Diagnostics.StackTrace(true);
                    System.Diagnostics.StackFrame f = t.GetFrame(2);
                    throw new ApplicationException(string.Format("{2}:{3}: '{0}' is not a property of {1} or its string is not properly cased",
                        propName, this.GetType().ToString(),
                        System.IO.Path.GetFileName(f.GetFileName()),
                        f.GetFileLineNumber()));
                }
            }
#endif
        }

        #endregion
    }
}
