using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Solvario.Presentation
{
    /// <summary>
    /// Base of the view models that views bind to; the property is named by an expression so that
    /// a rename cannot leave a stale string behind.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Interface

        protected void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            Verify.NotNull(property, "property");

            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
            }
        }

        #endregion
    }
}
