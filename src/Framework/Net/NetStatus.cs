/*
 * Login states; Default is value 0, so an unset field reads Default.
 */
namespace Framework.Net
{
    public enum NetStatus
    {
        Default,
        Login,
        OtherPlacesLogin,
    }
}
