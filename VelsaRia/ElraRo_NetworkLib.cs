namespace VelsaRia
{
    public static class ElraRo_NetworkLib
    {
        // JSON of the user registered with the sharing service; "" until one is registered.
        public static string SharingUserInfo = "";

        // The name this client registers under.
        public static string Name = "";
    }
}
