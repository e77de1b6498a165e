// Stands in for the phone: starts the app, then takes the user's taps, one a line, from the
// standard input until it ends or the app closes.
var phone = new Phone();
string line;
while ((line = Console.ReadLine()) != null && phone.Handle(line))
{
}
