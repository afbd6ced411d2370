/*
 * Forces a WPF element to repaint immediately by synchronously running an empty delegate through
 * its dispatcher.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace BulkDelete
{
    public static class ExtensionMethods
    {
        public static void Refresh(this UIElement uiElement)
        {
            // The call waits until queued work at Render priority or higher has run, including
            // pending redraws.
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }

        private static Action EmptyDelegate = delegate () { };
    }
}
