// Stand-in for CSLA .NET's editable child object (Csla.BusinessBase<T>) and its rule list
// (Csla.Validation.ValidationRules): property checks, change notice for grid binding.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Csla
{
    /// <summary>可编辑业务对象基类.</summary>
    [Serializable]
    public abstract class BusinessBase<T> : INotifyPropertyChanged where T : BusinessBase<T>
    {
        [NonSerialized]
        PropertyChangedEventHandler _propertyChanged;
        readonly Validation.ValidationRules _validationRules = new Validation.ValidationRules();

        /// <summary>属性值改变（表格绑定用）.</summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        /// <summary>是否为子对象（随父列表保存）.</summary>
        public bool IsChild { get; private set; }

        /// <summary>本对象的校验规则.</summary>
        protected Validation.ValidationRules ValidationRules
        {
            get { return _validationRules; }
        }

        protected void MarkAsChild()
        {
            IsChild = true;
        }

        /// <summary>本对象未定义授权规则，任何属性都可读.</summary>
        protected bool CanReadProperty(bool throwOnFalse)
        {
            // This stub always returns true and ignores throwOnFalse. CSLA checks the object's
            // authorization rules and can throw when throwOnFalse is set.
            return true;
        }

        /// <summary>本对象未定义授权规则，任何属性都可写.</summary>
        protected bool CanWriteProperty(bool throwOnFalse)
        {
            return true;
        }

        /// <summary>
        /// 由属性的 set 方法调用：按调用者的名称（set_xxx）通知 xxx 已改变.
        /// 找不到 set 方法（被内联）时通知全部属性已改变（空名称）.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void PropertyHasChanged()
        {
            string name = string.Empty;
            StackTrace trace = new StackTrace(1, false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                var method = trace.GetFrame(i).GetMethod();
                if (method == null || !method.DeclaringType.IsAssignableFrom(GetType())) break;
                if (method.Name.StartsWith("set_", StringComparison.Ordinal))
                {
                    name = method.Name.Substring(4);
                    break;
                }
            }
            PropertyHasChanged(name);
        }

        protected void PropertyHasChanged(string propertyName)
        {
            // This stub only raises PropertyChanged. CSLA's PropertyHasChanged also checks the
            // property's validation rules and marks the object dirty.
            var handler = _propertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>对象标识.</summary>
        protected virtual object GetIdValue()
        {
            return null;
        }

        protected virtual void DataPortal_Create()
        {
        }

        public override string ToString()
        {
            object id = GetIdValue();
            return id == null ? base.ToString() : id.ToString();
        }
    }
}

namespace Csla.Validation
{
    /// <summary>业务对象的校验规则表. 调用方没有登记任何规则（无 AddBusinessRules），所以没有规则可校验、可被破坏.</summary>
    [Serializable]
    public class ValidationRules
    {
        /// <summary>校验全部规则.</summary>
        public void CheckRules()
        {
        }
    }
}
