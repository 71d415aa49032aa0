namespace Console.Tests
{
}
