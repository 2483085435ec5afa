/*
 * Gives the application a single, lazily created log4net logger named KaltgasTool.
 */
using log4net;
using log4net.Config;

namespace KaltgasTool
{
    public sealed class LogHelper
    {
        #region Fields

        private static ILog _logger;

        #endregion Fields

        #region Properties

        /// <summary>
        /// The logger for the application.
        /// </summary>
        public static ILog Log
        {
            get
            {
                // The first read configures log4net from the application's XML configuration;
                // later reads return the stored logger.
                if (_logger == null)
                {
                    XmlConfigurator.Configure();
                    _logger = LogManager.GetLogger("KaltgasTool");
                }

                return _logger;
            }
        }

        #endregion Properties
    }
}
