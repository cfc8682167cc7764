/*
 * Writes AMT target settings onto the managed state behind the native target configurator. Every
 * wrapper loaded under the same kind and id shares that state, and a later call overwrites earlier
 * values.
 */
using System;
using ValvaVik.Memory;

namespace ValvaVik
{
    namespace Media
    {
        public partial class MXMLMIAMTTargetConfigurator
        {
            public override unsafe void destination_info(string folder_location, string basename, string aaf_folder, bool growing, float max_duration_in_hours)
            {
                TargetConfiguratorState target = NativeObject.State<TargetConfiguratorState>(target_configurator_);
                target.destination_info(folder_location, basename);
                target.AafFolder = aaf_folder;
                target.Growing = growing;
                target.MaxDurationInHours = max_duration_in_hours;
                // Keeps this wrapper alive until the state is written, since collecting it would
                // let the provider it keeps alive free the native block being used.
                GC.KeepAlive(this);
            }

            public override unsafe void tape_name(string tape_name)
            {
                NativeObject.State<TargetConfiguratorState>(target_configurator_).TapeName = tape_name;
                GC.KeepAlive(this);
            }

            public override unsafe void aspera_endpoint(string host, string port, string append_path, string clipname)
            {
                NativeObject.State<TargetConfiguratorState>(target_configurator_).aspera_endpoint(host, port, append_path, clipname);
                GC.KeepAlive(this);
            }
        }
    }
}
