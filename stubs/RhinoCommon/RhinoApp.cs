// Stand-in for Rhino's SDK (RhinoCommon): RhinoApp, with only the members this project calls.
namespace Rhino
{
    public static class RhinoApp
    {
        // Rhino writes to its command line; here that is standard output.
        public static void WriteLine(string message)
        {
            Console.WriteLine(message);
        }
    }
}
