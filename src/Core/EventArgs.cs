/*
 * Generic event data that carries one value of type T in Info. The parameterless constructor
 * leaves it at default(T), and the public setter lets a handler replace it, so later handlers see
 * the change.
 */
using System;

namespace Taldario.Core
{
    public class EventArgs<T> :  EventArgs
    {
        public T Info
        {
            get 
            {
                return this._Info; 
            }
            set
            {
                this._Info = value;
            }
        }
        private T _Info = default(T);

        public EventArgs()
        {
        }


        public EventArgs(T inInfo)
        {
            this._Info = inInfo;
        
        }

    }
}
