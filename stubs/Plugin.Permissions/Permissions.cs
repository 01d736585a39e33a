// Stands in for Plugin.Permissions: the phone's permission system, which here grants everything asked of it.
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission { Unknown, Location, Storage }

    public enum PermissionStatus { Unknown, Denied, Granted }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();
        Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new();
        Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission);
    }
}

namespace Plugin.Permissions
{
    public abstract class BasePermission
    {
        protected BasePermission(Permission permission) { Permission = permission; }
        public Permission Permission { get; }
    }

    public class LocationPermission : BasePermission
    {
        public LocationPermission() : base(Permission.Location) { }
    }

    public class StoragePermission : BasePermission
    {
        public StoragePermission() : base(Permission.Storage) { }
    }

    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PhonePermissions();

        sealed class PhonePermissions : IPermissions
        {
            /// <summary>
            /// This stub always reports Granted without asking the phone, whatever the permission
            /// type, whereas Plugin.Permissions checks and requests through the platform.
            /// </summary>
            public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
                => Task.FromResult(PermissionStatus.Granted);
            public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
                => Task.FromResult(PermissionStatus.Granted);
            public Task<bool> ShouldShowRequestPermissionRationaleAsync(Permission permission)
                => Task.FromResult(false);
        }
    }
}
