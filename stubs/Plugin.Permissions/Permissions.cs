// Stands in for the permissions plugin: the device grants every permission that is asked for.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Camera, Location, Phone, Storage }

    public enum PermissionStatus { Denied, Granted }
}

namespace Plugin.Permissions
{
    public class CrossPermissions
    {
        public static CrossPermissions Current { get; } = new CrossPermissions();

        private readonly HashSet<Permission> granted = new HashSet<Permission>();

        public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
        {
            lock (granted)
                return Task.FromResult(granted.Contains(permission) ? PermissionStatus.Granted : PermissionStatus.Denied);
        }

        /// <summary>
        /// Every permission asked for is granted at once, with no prompt, whereas the plugin asks
        /// the user, who can refuse.
        /// </summary>
        public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
        {
            lock (granted)
                granted.UnionWith(permissions);
            return Task.FromResult(permissions.Distinct().ToDictionary(p => p, p => PermissionStatus.Granted));
        }
    }
}
