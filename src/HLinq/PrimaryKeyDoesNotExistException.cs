/*
 * Exception with only a parameterless constructor, so it carries the base default message.
 */
using System;

namespace Taldario.HLinq
{
    public class PrimaryKeyDoesNotExistException : Exception
    {
        public PrimaryKeyDoesNotExistException()
        {
        }
    }
}
