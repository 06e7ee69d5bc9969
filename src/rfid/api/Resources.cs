using System.Resources;
using System.Reflection;

namespace rfid.api
{
    /// <summary>
    /// This Class defines methods to get the resource data
    /// </summary>
    class Resources
    {
        /// <summary>
        /// The resource base name must match the embedded resource's full name in this assembly, or
        /// every lookup will fail at run time.
        /// </summary>
        static Resources()
        {
            m_rmNameValues = new ResourceManager("rfid.api.Resource", typeof(Resources).Assembly);
        }

        #region static methods

        /// <summary>
        /// This method returns the specified string value for the given key 
        /// </summary>
        /// <param name="name">name</param>
        /// <returns>string</returns>
        public static string GetString(string name)
        {
            // ResourceManager returns null for a missing key.
            return m_rmNameValues.GetString(name);
        }
        private static ResourceManager m_rmNameValues;

        #endregion

    }
}
