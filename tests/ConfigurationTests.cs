namespace Console.Tests { }
