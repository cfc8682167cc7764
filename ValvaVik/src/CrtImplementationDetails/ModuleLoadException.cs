/*
 * Defines the exceptions raised when a C++ module fails to initialize, plus a process-wide set of
 * cleanup handlers that run at unload. ModuleLoadException carries the primary failure.
 * ModuleLoadExceptionHandlerException adds a second, nested exception, writing it to serialization
 * data and reading it back under one key. ModuleUninitializer is a single instance built by its
 * static constructor that subscribes to both domain unload and process exit. AddHandler pushes
 * delegates onto that instance, and the unload callback invokes them while holding the same static
 * lock.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Threading;


namespace CrtImplementationDetails
{
    // Class used in the case of an exception during module initialization.

    [Serializable]
    class ModuleLoadException : Exception
    {

        /// <summary>
        /// Because this is a const, its text is copied into each piece of code that uses it when
        /// that code is built, so changing it means rebuilding those callers.
        /// </summary>
        public const String Nested =
                    "A nested exception occurred after the primary exception " +
                    "that caused the C++ module to fail to load.\n";

        // The non-public serialization constructor, needed to enable marshaling of 
        // the exception across application domains.

        protected ModuleLoadException(
                    SerializationInfo info,
                    StreamingContext   context) : base(info, context)
        {}
        
        // Standard constructors.

        public ModuleLoadException(
                    String    message,
                    Exception innerException) : base(message, innerException)
        {}
     
        public ModuleLoadException(String message) : base(message)
        {}
    }

    // Class used for a failure in the managed exception handler.

    [Serializable]
    class ModuleLoadExceptionHandlerException : ModuleLoadException
    {

        /// <summary>
        /// Backing store for NestedException, kept apart from InnerException, which holds the
        /// primary failure.
        /// </summary>
        private Exception M_NestedException;


        // The non-public serialization constructor, needed to enable marshaling of 
        // the exception across application domains.

        protected ModuleLoadExceptionHandlerException(
                      SerializationInfo info,
                      StreamingContext  context) : base(info, context)
        {
            // Reads back the value that GetObjectData stored under the same key; the two key
            // strings must match, or GetValue throws a SerializationException during
            // deserialization.
            M_NestedException = (Exception) info.GetValue(
                                             "NestedException", typeof(Exception));
        }

        public ModuleLoadExceptionHandlerException(
                      String    message,
                      Exception innerException,
                      Exception nestedException) : base(message, innerException)
        {
            // Assigned through the property, so a null nested exception is accepted and later
            // printed as an empty section.
            NestedException = nestedException;
        }
     
       public Exception NestedException
        {
            get { return M_NestedException; }

            set { M_NestedException = value; }
        }
     
        public override String ToString()
        {
            const String formatString =
                    "\n{0}: {1}\n--- Start of primary exception ---\n{2}\n" +
                    "--- End of primary exception ---\n\n" +
                    "--- Start of nested exception ---\n{3}\n" +
                    "--- End of nested exception ---\n";

            // A missing inner or nested exception becomes an empty string, so the output still
            // contains both start and end marker pairs, with an empty line between each pair.
            String innerStr = (InnerException  == null) ? 
                               String.Empty : InnerException.ToString();
            String nestStr = (NestedException == null) ? 
                               String.Empty : NestedException.ToString();

            // Slot {0} receives the runtime type, so a subclass prints its own name, followed by
            // the message, the primary exception text and the nested exception text.
            return String.Format(formatString, GetType(),
                                 (Message == null) ? String.Empty : Message,
                                 (innerStr == null) ? String.Empty : innerStr,
                                 (nestStr == null) ? String.Empty : nestStr);
        }

        [SecurityCritical]
        public override void GetObjectData(
                      SerializationInfo info,
                      StreamingContext  context)
        {
            // The base data is written first so the standard exception fields are saved before the
            // extra nested value is added.
            base.GetObjectData(info, context);

            info.AddValue("NestedException", NestedException,
                                             typeof(Exception));
        }
    }

    class ModuleUninitializer : Stack
    {
        /// <summary>
        /// Static and shared by AddHandler and SingletonDomainUnload, so registering a handler and
        /// running the handlers never overlap across threads.
        /// </summary>
        static object M_lock = new object();
        /// <summary>
        /// The single instance, assigned by the static constructor before any static member is
        /// used.
        /// </summary>
        internal static ModuleUninitializer M__ModuleUninitializer;

        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // Monitor.Enter sets this only once the lock is held, so the finally block releases
            // the lock only if it was actually taken.
            Boolean locked = false;

            // Marks the following try/finally as a constrained execution region, so the runtime
            // prepares the finally block ahead of time.
            RuntimeHelpers.PrepareConstrainedRegions();
            try 
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(M_lock, ref locked);

                // Ensure the delegate is prepared.

                RuntimeHelpers.PrepareDelegate(handler);
                // Because this is a stack, the handler added last is the first one run at unload.
                Push(handler);
            }
            finally
            {
                if (locked) 
                {
                    Monitor.Exit(M_lock);
                }
            }
        }

        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            M__ModuleUninitializer = new ModuleUninitializer();
        }

        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            // One delegate is subscribed to both events, so the same handler stack runs whether
            // the domain unloads or the process exits.
            EventHandler handler = SingletonDomainUnload;
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit  += handler;
        }

        [System.Security.SecurityCritical]
        [PrePrepareMethod]
        private void SingletonDomainUnload(Object source, EventArgs arguments)
        {
            Boolean locked = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(M_lock, ref locked);
                // Enumerating the Stack visits handlers newest first. A handler that throws stops
                // the remaining ones from running, and the finally block still releases the lock.
                // The monitor is re-entrant, so a handler that calls AddHandler on this thread
                // changes the stack during the loop, and the enumerator then throws.
                foreach (EventHandler handler in this)
                {
                    handler(source, arguments);
                }
            }
            finally
            {
                if (locked) 
                {
                    Monitor.Exit(M_lock);
                }
            }
        }
    }

} // namespace CrtImplementationDetails
