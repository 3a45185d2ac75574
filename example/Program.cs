/*
 * Shows two helpers from the console. An ActionSampler drops speed updates that arrive sooner than
 * its interval. A ValueChangeController then runs two edits: the first is cancelled back to its
 * start value and the second is accepted.
 */
using System;
using System.Threading;
using Torrimex.Navsuite.Common;

namespace Example
{
    public class Program
    {
        private static void ShowSpeed(int speed)
        {
            Console.WriteLine("speedometer shows " + speed);
        }

        public static void Main()
        {
            // A burst of speed updates, one every 40ms, shown at most once every 100ms.
            ActionSampler sampler = new ActionSampler(new Action<int>(ShowSpeed), TimeSpan.FromMilliseconds(100));
            for( int speed = 1; speed <= 10; speed++ )
            {
                Thread.Sleep(40);
                // RequestExecute returns the shared NotExecuted sentinel when it drops a call, so
                // comparing against it tells a run apart from a skip.
                bool ran = sampler.RequestExecute(speed) != ActionSampler.NotExecuted;
                Console.WriteLine("update " + speed + (ran ? " ran" : " dropped"));
            }

            ValueChangeController<string> controller = new ValueChangeController<string>();
            controller.ValueChanged += (sender, args) => Console.WriteLine(args.Action + ": " + args.Value);

            controller.Init("north");
            controller.Value = "east";
            // Cancel reports the value given to Init, "north", not the edited "east".
            controller.Cancel();

            controller.Init("north");
            controller.Value = "west";
            controller.Accept();
        }
    }
}
