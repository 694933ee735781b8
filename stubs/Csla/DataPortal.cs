// Stand-in for CSLA .NET's data portal (Csla.DataPortal, RunLocalAttribute, CommandBase):
// every call runs in this process, calling the object's non-public DataPortal_* method by reflection.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Csla
{
    /// <summary>在本进程内执行业务对象的 DataPortal_* 方法.</summary>
    public static class DataPortal
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>执行命令对象的 DataPortal_Execute，返回同一对象.</summary>
        public static T Execute<T>(T command) where T : CommandBase
        {
            if (command == null) throw new ArgumentNullException("command");
            Invoke(command, "DataPortal_Execute");
            return command;
        }

        /// <summary>用非公开构造函数建对象，再调用其 DataPortal_Create.</summary>
        public static T Create<T>()
        {
            T obj = NewObject<T>();
            Invoke(obj, "DataPortal_Create");
            return obj;
        }

        /// <summary>用非公开构造函数建对象，再调用其（可为 private 的）DataPortal_Fetch.</summary>
        public static T Fetch<T>()
        {
            T obj = NewObject<T>();
            Invoke(obj, "DataPortal_Fetch");
            return obj;
        }

        static T NewObject<T>()
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }

        /// <summary>
        /// This stub always runs the method in this process. CSLA's data portal can pass the object
        /// to a remote server, depending on configuration.
        /// </summary>
        static void Invoke(object obj, string name)
        {
            // 自派生类向基类查找无参方法（private 方法只能在声明它的类型上找到）
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, Any, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try
                {
                    m.Invoke(obj, null);
                }
                catch (TargetInvocationException ex)
                {
                    // This stub rethrows the method's own exception. CSLA wraps it in a
                    // DataPortalException.
                    ExceptionDispatchInfo.Capture(ex.InnerException ?? ex).Throw();
                }
                return;
            }
            throw new NotSupportedException(obj.GetType().FullName + " 未实现 " + name);
        }
    }

    /// <summary>标记方法在客户端本地执行（本实现全部在本地执行）.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RunLocalAttribute : Attribute
    {
    }

    /// <summary>命令对象基类.</summary>
    [Serializable]
    public abstract class CommandBase
    {
        protected virtual void DataPortal_Execute()
        {
            throw new NotSupportedException(GetType().FullName + " 未实现 DataPortal_Execute");
        }
    }
}
