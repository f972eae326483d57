// Stand-in for the POS front: loads the plug-in, hands it a closed order read from a text file
// and presses its closed-order button.
using Resto.Front.Api;
using Resto.Front.Api.Data.Device;
using Resto.Front.Api.Data.Orders;
using Resto.Front.Api.ObneRix;
using System;
using System.Collections.Generic;

namespace Front
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var buttons = new ButtonRegistry();
            PluginContext.Log = new ConsoleLog();
            PluginContext.Buttons = buttons;
            var order = OrderFile.Read(args[0], out var cashRegister);
            using (new ObneRixPlugin())
            {
                try
                {
                    buttons.Press(order, cashRegister);
                    return 0;
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Error(ex.Message);
                    return 1;
                }
            }
        }
    }

    internal sealed class ConsoleLog : ILog
    {
        public void Error(string message) => Console.WriteLine($"Error: {message}");
    }

    internal sealed class ButtonRegistry : IButtonRegistry
    {
        private readonly List<Action<IOrder, ICashRegisterInfo>> buttons = new List<Action<IOrder, ICashRegisterInfo>>();

        public IDisposable AddClosedOrderButton(string caption, Action<IOrder, ICashRegisterInfo> onClick)
        {
            Console.WriteLine($"Button added: {caption}");
            buttons.Add(onClick);
            return new Removal(() => buttons.Remove(onClick));
        }

        public void Press(IOrder order, ICashRegisterInfo cashRegister)
        {
            foreach (var onClick in buttons)
                onClick(order, cashRegister);
        }

        private sealed class Removal : IDisposable
        {
            private readonly Action remove;

            public Removal(Action remove)
            {
                this.remove = remove;
            }

            public void Dispose() => remove();
        }
    }
}
