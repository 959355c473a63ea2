// Stand-in for the till's own side: the log and operations it hands to PluginContext. Each log
// call is one line on standard output, level first. Made without a terminal name, it has no
// terminal, and GetHostTerminal throws.
using System;
using Resto.Front.Api;

namespace Stubs
{
    public sealed class Till : ILog, IOperationService
    {
        private readonly string _terminalName;
        private readonly Guid _terminalId = Guid.NewGuid();
        private readonly Restaurant _restaurant;

        public Till(string terminalName = null, string restaurantName = null, string departmentCode = null)
        {
            _terminalName = terminalName;
            _restaurant = new Restaurant { Name = restaurantName, DepartmentCode = departmentCode };
        }

        public void Info(string message) => Write("Info", message, null);

        public void Warn(string message) => Write("Warn", message, null);

        public void Error(string message) => Write("Error", message, null);

        public void Error(string message, Exception exception) => Write("Error", message, exception);

        private static void Write(string level, string message, Exception exception)
        {
            Console.WriteLine(exception == null
                ? $"{level} {message}"
                : $"{level} {message} | {exception.GetType().Name}: {exception.Message}");
        }

        public Terminal GetHostTerminal()
        {
            if (_terminalName == null)
            {
                throw new InvalidOperationException("The till has no terminal.");
            }

            return new Terminal { Id = _terminalId, Name = _terminalName };
        }

        public Restaurant GetHostRestaurant()
        {
            return _restaurant;
        }
    }
}
