/*
 * Merges launch parameters from an Android intent, meaning the data URI's query string plus its
 * extras, into one map and passes it to the base class through TryRaiseDataReceivedEvent. The
 * constructor handles the activity's current intent, and every intent later published on the
 * new-intent stream is handled the same way until Dispose unsubscribes. Keys already in the map
 * are never overwritten, so query-string values take precedence over extras. An extra is stored
 * either by the first IParamsFiller that accepts it or as its ToString text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Monosyne.Ext;
using Slots.Android.Common.Events;
using Slots.Android.Utils;
using Slots.Common;
using Slots.Common.Common;
using XLog;
using UriUtil = Core.Http.UriUtil;

namespace Slots.Android.Common
{
    public class AndroidParamsMapper : ParamsMapperBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AndroidParamsMapper));

        private readonly AndroidEventAggregator _androidEventAggregator;
        /// <summary>
        /// Tried in enumeration order. The first filler whose Fill returns true claims the extra,
        /// and none after it is asked.
        /// </summary>
        private readonly IEnumerable<IParamsFiller> _paramsFillers;

        public AndroidParamsMapper(Activity activity,
                                   AndroidEventAggregator androidEventAggregator,
                                   RootEventAggregator rootEventAggregator,
                                   IEnumerable<IParamsFiller> paramsFillers)
            : base(rootEventAggregator)
        {
            _androidEventAggregator = androidEventAggregator;
            _paramsFillers = paramsFillers;

            // Later intents arrive through this subscription; the one that started the activity is
            // handled directly below.
            _androidEventAggregator.OnNewIntent.SubscribeWithReplay(HandleIntent);

            HandleIntent(activity.Intent);
        }

        public void HandleIntent(Intent intent)
        {
            // A null intent adds nothing and raises no event.
            if(intent == null)
            {
                return;
            }

            // The map starts with the data URI's query parameters, which therefore take priority
            // over any extra with the same key.
            var map = UriUtil.ParseQueryString(intent.DataString);

           if(map.Keys.Any())
           {
               Log.Info($"Handled DataString - {intent.DataString}");
           }

           if (intent.Extras != null)
           {
               var keys = intent.Extras.KeySet();

               foreach (var key in keys)
               {
                   var extraVal = intent.Extras.Get(key);

                   switch(extraVal)
                   {
                       // A nested bundle is flattened: its entries are added under their own keys,
                       // with values read by GetString, and the outer extra key itself is never
                       // stored.
                       case Bundle bundle:
                           foreach (var value in bundle.KeySet())
                           {
                               if (!map.ContainsKey(value))
                               {
                                   map.Add(value, bundle.GetString(value));
                                   Log.Info($"Added new params {value} - {map[value]}");
                               }
                           }

                           break;
                       
                       // Here `continue` moves on to the next extra key, so null extras are never
                       // added.
                       case null:
                           continue;
                       
                       default:
                           // For example, if "source" already came from the query string, a
                           // "source" extra is ignored, and no filler sees it.
                           if(!map.ContainsKey(key))
                           {
                               var wasFilled = false;
                               foreach (var paramsFiller in _paramsFillers)
                               {
                                   if (paramsFiller.Fill(key, extraVal, map))
                                   {
                                       wasFilled = true;
                                       break;
                                   }
                               }

                               // If no filler claimed the value, it is stored as text; an int
                               // extra 5 becomes "5".
                               if(!wasFilled)
                               {
                                   map.Add(key, extraVal.ToString());
                                   Log.Info($"Added new params {key} - {map[key]}");
                               }
                           } 

                           break;
                   }
               }
           }

           var source = map.GetWithDefault("source");

           // When the source matches this value, ignoring case, an empty "mobile_push_key" entry
           // is added.
           if(source != null && source.Equals("Appboy", StringComparison.InvariantCultureIgnoreCase))
           {
               map.Add("mobile_push_key", string.Empty);
           }

            // The base class decides whether the collected map leads to an event.
            TryRaiseDataReceivedEvent(map);
        }

        public override void Dispose()
        {
            // After this, new intents are no longer handled.
            _androidEventAggregator.OnNewIntent.Unsubscribe(HandleIntent);
        }
    }
}
