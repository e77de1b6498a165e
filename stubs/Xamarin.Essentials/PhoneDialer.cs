// Stands in for the phone's build of the Xamarin.Essentials package, the part that the app calls,
// and for the phone's dialer: opening it writes the number on the standard output.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            Console.WriteLine($"dial: {number}");
        }
    }
}
