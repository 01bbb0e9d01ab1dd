using System;
using System.Linq;
using ElvaVia;

namespace ElvaVia.Example
{
    /// <summary>
    /// A caller's part: loads the devices of a platform (default ALL), prints each device with its
    /// motion axes and I/O lists, and the load errors. Asked with "move &lt;device&gt; &lt;axis&gt;
    /// &lt;distance&gt;", it moves that axis and prints the position that comes back.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            var type = args.Length > 0 ? (DevType)Enum.Parse(typeof(DevType), args[0]) : DevType.ALL;
            Console.WriteLine($"DeviceLoad({type}) = {ZalmeRex.DeviceLoad(type)}");

            foreach (var dev in ZalmeRex.Devices)
            {
                Console.WriteLine($"[{dev.Index}] {dev.Name} ({dev.DeviceType}, ID {dev.ID})");
                foreach (var mot in dev.motionList.Where(m => m != null))
                    foreach (var axis in mot.axisList)
                        Console.WriteLine($"    {mot.Name}: {axis}");
                foreach (var io in new[] { dev.diList, dev.doList, dev.aiList, dev.aoList, dev.cntList }.SelectMany(l => l))
                    Console.WriteLine($"    {io.ioType} {io.Name}: {io.chCount} channels from {io.chOffset}");
            }
            foreach (var e in ZalmeRex.devLoadErrorList)
                Console.WriteLine($"Load error: {e.typeName} {e.devName} {e.error} {e.detail}");

            if (args.Length == 5 && args[1] == "move")
            {
                ZalmeRex.Device = ZalmeRex.Devices[int.Parse(args[2])];
                Axes.Axis = ZalmeRex.Motion[int.Parse(args[3])];
                Axes.Axis.IsServoOn = true;
                bool done = Axes.Axis.SxMove(double.Parse(args[4]), 1);
                Console.WriteLine($"SxMove {Axes.Axis}: {done}, command {Axes.Axis.CommandPosition}, feedback {Axes.Axis.FeedbackPosition}");
            }
            return 0;
        }
    }
}
