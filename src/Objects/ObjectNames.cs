/*
 * Gives each tile kind the string that tiles store in their name field and that the chain and path
 * checks compare.
 */
namespace Assets.Script.Objects
{
    public class ObjectNames
    {
        public static string enime = "enime";

        public static string gun = "gun";

        public static string coin = "coin";

        public static string health = "health";

        public static string sheild = "sheild";

        public static string bullet = "bullet";

        public static string sword = "sword";
    }
}
