using System;
using Microsoft.Win32;

namespace ElreRia.Tests.Services
{
    /// <summary>
    /// The controller's id is Windows' id of the installation. Mono's registry has none, so one is
    /// given to it here, as Windows would have it.
    /// </summary>
    internal static class MonoMachineGuid
    {
        public static void Ensure()
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;

            using (var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = baseKey.CreateSubKey(@"SOFTWARE\Microsoft\Cryptography"))
            {
                if (key.GetValue("MachineGuid") == null)
                    key.SetValue("MachineGuid", Guid.NewGuid().ToString("D"));
            }
        }
    }
}
