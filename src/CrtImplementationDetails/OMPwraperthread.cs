/*
 * Keeps a process-wide stack of event handlers and runs them when the application domain unloads
 * or the process exits. The static constructor builds one shared lock and one singleton, and the
 * singleton's private constructor subscribes SingletonDomainUnload to both events. AddHandler and
 * SingletonDomainUnload take the same lock, so a push cannot interleave with a run. Because the
 * store is a stack, the most recently added handler runs first. A serializable exception type with
 * no members of its own is declared alongside.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.Contracts;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using VVVV.PluginInterfaces.V1;//for vvvv related

namespace CrtImplementationDetails
{
    internal class ModuleUninitializer : System.Collections.Stack
    {
        /// <summary>
        /// Shared by the singleton's pushes and its unload run, so both go through one lock.
        /// </summary>
        private static object @lock;
        internal static ModuleUninitializer _ModuleUninitializer;

        [SecurityCritical]
        static ModuleUninitializer()
        {
            // The lock is created before the singleton, so it exists before any caller can reach
            // AddHandler.
            ModuleUninitializer.@lock = new object();
            ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
        }

        [SecuritySafeCritical]
            private ModuleUninitializer()
        {
            System.EventHandler eventHandler = new System.EventHandler(this.SingletonDomainUnload);
            // The same delegate is attached to both events, so whichever fires calls
            // SingletonDomainUnload.
            System.AppDomain.CurrentDomain.DomainUnload += eventHandler;
            System.AppDomain.CurrentDomain.ProcessExit += eventHandler;
        }

        [SecuritySafeCritical]
            internal void AddHandler(System.EventHandler handler)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                // lockTaken is set only once the lock is really held, so the finally never
                // exits a lock it did not take.
                System.Threading.Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                // Prepares the handler ahead of time so it can be called inside the constrained
                // region of SingletonDomainUnload.
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareDelegate(handler);
                this.Push(handler);
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(ModuleUninitializer.@lock);
                }
            }
        }

        [SecurityCritical, PrePrepareMethod]
            private void SingletonDomainUnload(object source, System.EventArgs arguments)
        {
            bool lockTaken = false;
            System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.PrepareConstrainedRegions();
                System.Threading.Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
                // Stack enumeration goes from top to bottom: with handlers A then B added, B is
                // called before A.
                System.Collections.IEnumerator enumerator = this.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        ((System.EventHandler)enumerator.Current)(source, arguments);
                    }
                }
                finally
                {
                    System.IDisposable disposable = enumerator as System.IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            finally
            {
                if (lockTaken)
                {
                    System.Threading.Monitor.Exit(ModuleUninitializer.@lock);
                }
            }
        }
    }

    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        /// <summary>
        /// A [Serializable] exception needs this constructor to be rebuilt from serialized data.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }
}
