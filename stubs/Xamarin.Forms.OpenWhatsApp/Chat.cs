// Stands in for the Xamarin.Forms.OpenWhatsApp package, not served here, and for the WhatsApp app
// on the phone: opening a chat writes it on the standard output.
using System;

namespace Xamarin.Forms.OpenWhatsApp
{
    public static class Chat
    {
        public static void Open(string number)
        {
            Console.WriteLine($"whatsapp: {number}");
        }
    }
}
