/*
 * Request kinds; HttpGET is value 0, the value of an unset field.
 */
namespace Framework.Request
{
    public enum RequestType
    {
        HttpGET,
        HttpPOST,
        SyncLoad,
        ThreadLoad,
    }
}
