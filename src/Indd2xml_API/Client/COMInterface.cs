using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Indd2xml_API.Client
{
    /// <summary>
    /// Maps a runtime COM object to one of the interface types declared in the InDesign interop
    /// assembly, so callers can tell which kind of page item or object they hold.
    /// </summary>
    internal class COMInterface
    {
        #region Private Members
        private ArrayList _interfaces = new ArrayList();
        #endregion

        #region Destructor
        ~COMInterface()
        {
            _interfaces = null;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Loads only the interfaces defined inside the given assembly.
        /// </summary>
        public void LoadInterfaces()
        {
            System.Reflection.Assembly assembly;          
            System.Collections.ArrayList types;

            assembly = System.Reflection.Assembly.GetAssembly(typeof(InDesign.Application));
            types = new System.Collections.ArrayList();

            types.AddRange(assembly.GetTypes());

            foreach (Type t in types)
            {
                if (t.IsInterface)
                {
                    // Interfaces are kept in the order GetTypes returns them; GetTypeOfComObject
                    // returns the first one the object answers to.
                    _interfaces.Add(t);
                }
            }

        }



        /// <summary>
        /// Returns null if no interface matches or the IUnknown pointer is zero; LoadInterfaces
        /// must run first, otherwise the list is empty and the result is always null.
        /// </summary>
        public Type GetTypeOfComObject(object o_COM)
        {
            IntPtr unknown;
            Type type;
            Guid id;
            IntPtr intf;

            type = null;
            unknown = Marshal.GetIUnknownForObject(o_COM);
            if (unknown == IntPtr.Zero)
            {
                return null;
            }

            foreach (Type t in _interfaces)
            {
                //Returns an object of type Guid which represents the interface ID of the specified .NET Framework System.Type.
                id = t.GUID;

                //Requests a pointer to a specific interface from the COM object identified by 'unknown' parameter.
                Marshal.QueryInterface(unknown, ref id, out intf);

                //If successful, decrement the interface's reference count
                if (intf != IntPtr.Zero)
                {
                    Marshal.Release(intf);
                    type = t;
                    break;
                }
            }

            // Balances the reference added by GetIUnknownForObject; skipping it would keep the COM
            // object alive.
            Marshal.Release(unknown);
            return type;
        }
        #endregion

    }
}
