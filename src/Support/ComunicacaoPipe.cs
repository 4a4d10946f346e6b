using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace SyleLix.Support
{
    /// <summary>
    /// The server end of the pipe that Login hands LockID.exe by name: LockID connects and writes
    /// one line, "true" when it releases the user.
    /// </summary>
    class ComunicacaoPipe
    {
        public static async Task<bool> ReceptorPipe()
        {
            using (NamedPipeServerStream pipe = new NamedPipeServerStream("ConnectHome", PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                await pipe.WaitForConnectionAsync();
                using (StreamReader reader = new StreamReader(pipe))
                    return await reader.ReadLineAsync() == "true";
            }
        }
    }
}
