// Stand-in for LockID, the sign-in service that can't be had here: it asks on the console whether
// to release the user, and writes "true" or "false" into the pipe named by its argument, where
// ComunicacaoPipe waits.
using System;
using System.IO;
using System.IO.Pipes;

namespace LockID
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.Write("Liberar o usuário? (s/n) ");
            bool liberar = Console.ReadLine()?.Trim().ToLower() == "s";

            using (NamedPipeClientStream pipe = new NamedPipeClientStream(".", args[0], PipeDirection.Out))
            {
                pipe.Connect();
                using (StreamWriter writer = new StreamWriter(pipe))
                    writer.WriteLine(liberar ? "true" : "false");
            }
        }
    }
}
