/*
 * Declares an empty result type for the Ricardoshops marketplace; it holds no data and its
 * constructor does nothing.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Marketplace.Ricardoshops
{
    public class RicardoshopsResult
    {
        public RicardoshopsResult()
        {
        }
    }
}
