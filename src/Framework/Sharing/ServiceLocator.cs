namespace Framework.Sharing
{
    /// <summary>
    /// Holds one service per pair of type arguments. Get gives the provided service or, when none
    /// was provided, one shared NullService.
    /// </summary>
    public class ServiceLocator<Service, NullService> where Service : class where NullService : Service, new()
    {
        private static Service service;
        private static NullService nullService;

        /// <summary>
        /// Replaces any service provided before.
        /// </summary>
        public static void Provide(Service service)
        {
            ServiceLocator<Service, NullService>.service = service;
        }

        public static Service Get()
        {
            if (service != null)
            {
                return service;
            }

            if (nullService == null)
            {
                nullService = new NullService();
            }

            return nullService;
        }
    }
}
