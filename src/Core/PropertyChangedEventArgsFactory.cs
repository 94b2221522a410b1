/*
 * Hands out one shared PropertyChangedEventArgs per property name, creating it on the first
 * request and reusing it afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Taldario.Core
{
    public class PropertyChangedEventArgsFactory
    {
        private static Dictionary<string, PropertyChangedEventArgs> EventArgsList = new Dictionary<string,PropertyChangedEventArgs>();

        public static PropertyChangedEventArgs Create(string name)
        {
            // The lock makes the check and insert atomic, so two threads asking for a new name get
            // the same instance. Entries are never removed.
            lock (EventArgsList)
            {
                if (EventArgsList.ContainsKey(name) == false)
                {
                    EventArgsList[name] = new PropertyChangedEventArgs(name);
                }
                return EventArgsList[name];
            }
        }
    }
}
