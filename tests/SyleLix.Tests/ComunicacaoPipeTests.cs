/*
 * Checks that ReceptorPipe reports a release only when LockID writes "true". The test plays the
 * client end of the pipe three times in turn, awaiting each run fully so that only one server is
 * open at a time.
 */
using SyleLix.Support;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using Xunit;

namespace SyleLix.Tests
{
    public class ComunicacaoPipeTests
    {
        // Plays LockID: connects to the pipe named as Login names it and writes its answer.
        private static async Task<bool> LockIdResponde(string linha)
        {
            // The server is started before connecting, so it exists when ConnectAsync looks for
            // the pipe; the 10-second timeout bounds that wait.
            Task<bool> recebido = ComunicacaoPipe.ReceptorPipe();
            using (NamedPipeClientStream cliente = new NamedPipeClientStream(".", "ConnectHome", PipeDirection.Out))
            {
                await cliente.ConnectAsync(10000);
                // With null, the client closes without writing, so the reader gets null instead of
                // a line and the result is false.
                if (linha != null)
                    using (StreamWriter writer = new StreamWriter(cliente))
                        await writer.WriteLineAsync(linha);
            }
            return await recebido;
        }

        [Fact]
        public async Task ReleaseIsTrueOnlyWhenLockIdWritesTrue()
        {
            Assert.True(await LockIdResponde("true"));
            Assert.False(await LockIdResponde("false"));
            Assert.False(await LockIdResponde(null));
        }
    }
}
