// Starts the game in the example host: one command a line on standard input (README.md lists them).
Host host = new Host();
string line;
while ((line = System.Console.ReadLine()) != null && host.Run(line))
{
}
