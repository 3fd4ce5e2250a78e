/*
 * Exception that carries a caller-supplied message about invalid user input.
 */
using System;

namespace Alachisoft.GardaRia.ManagerApp.Exceptions
{
    class InvalidUserInputException : Exception
    {
        public InvalidUserInputException(string message)
            : base(message)
        {
        }
    }
}
