/*
 * Registers a DeviceExtProxy with the facade when the module starts and removes it by name on
 * dispose.
 */
using Basic.Managers.Helper;

public class DeviceExtModule : BaseModule{

    public DeviceExtModule():base(null) {
    }

    protected override void _Start() {
        facade.RegisterProxy(new DeviceExtProxy());
    }
    

    protected override void _Dispose() {
        facade.RemoveProxy(DeviceExtProxy.NAME);
    }
 
}
