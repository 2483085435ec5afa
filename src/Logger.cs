/*
 * Gives out one shared log4net logger named "KaltgasTool". It configures log4net from the
 * application configuration on the first access to Log and reuses that logger after that.
 */
using log4net;
using log4net.Config;

namespace KaltgasTool
{
    /// <summary>
    /// Wrapper for simple logging
    /// </summary>
    public sealed class Logger
    {
        private static ILog _logger;

        #region public types
        public static ILog Log
        {
            get
            {
                if (null == _logger)
                {
                    XmlConfigurator.Configure();
                    _logger = LogManager.GetLogger("KaltgasTool");
                }
                return _logger;
            }
        }
        #endregion
    }
}
