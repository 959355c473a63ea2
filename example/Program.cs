// Plays the till: hands the till stand-in to PluginContext, loads the plug-in, waits for one
// line or the end of standard input, then unloads it.
using System;
using System.Linq;
using Resto.Front.Api;
using Stubs;

var till = new Till(args.ElementAtOrDefault(0), args.ElementAtOrDefault(1), args.ElementAtOrDefault(2));
PluginContext.Log = till;
PluginContext.Operations = till;

using (new Plugin.EntryPoint())
{
    Console.ReadLine();
}
