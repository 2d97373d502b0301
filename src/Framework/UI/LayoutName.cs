/*
 * Static read-only names for the login, main and game panels.
 */
namespace Framework.UI
{
    public class LayoutName
    {
        public static readonly string loginPanel = "loginPanel";
        public static readonly string mainPanel = "mainPanel";
        public static readonly string gamePanel = "gamePanel";
    }
}
