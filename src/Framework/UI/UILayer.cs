/*
 * An empty class with no members, holding no data or behaviour.
 */
namespace Framework.UI
{
    public class UILayer
    {
    }
}
