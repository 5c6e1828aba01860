/*
 * Feeds raw bytes straight into the dispatcher's receive path to check how it cuts the stream into
 * messages. The cases are leading junk, a frame split over several reads, a header claiming an
 * impossible length, and back-to-back empty frames. One test checks that bodyless messages compare
 * and hash by value.
 */
using System.Linq;
using SystemMigrator.Message;
using Xunit;

namespace SystemMigrator.Tests
{
    /// <summary>
    /// The dispatcher's framing rules, fed as the pipe hands bytes over.
    /// </summary>
    public class FramingTests
    {
        [Fact]
        public void GarbageBeforeAFrameIsSkippedUntilTheSyncWord()
        {
            using (var harness = new EngineHarness())
            {
                // The six bytes before the frame are not a message; the dispatcher must drop them
                // and still find the Version frame behind them.
                byte[] bytes = new byte[] { 1, 2, 0xCD, 0x74, 0x19, 3 }.Concat(EngineHarness.Frame(MessageId.Version, null)).ToArray();
                harness.Dispatcher.OnDataReceived(bytes, (uint)bytes.Length);

                // Version is sent without a payload and answered with a reply of the same id.
                Assert.Equal(MessageId.Version, harness.Next().Id);
            }
        }

        [Fact]
        public void AFrameSplitAcrossReadsIsDispatchedOnceComplete()
        {
            using (var harness = new EngineHarness())
            {
                byte[] bytes = EngineHarness.Frame(MessageId.SystemTrimCommand, new SystemTrimCommand { Enabled = true });
                // The header arrives in two pieces, the payload's last byte on its own.
                int middle = bytes.Length - 6;
                // The reads are 5 bytes, then all but the last byte, then that byte; with a
                // 12-byte header, the first read ends inside the header.
                harness.Dispatcher.OnDataReceived(bytes.Take(5).ToArray(), 5);
                harness.Dispatcher.OnDataReceived(bytes.Skip(5).Take(middle).ToArray(), (uint)middle);
                // The pause gives the dispatcher time to act on the partial frame, if it wrongly
                // would, before the queue is checked.
                System.Threading.Thread.Sleep(200);
                Assert.Empty(harness.Server.Replies);
                byte[] rest = bytes.Skip(5 + middle).ToArray();
                harness.Dispatcher.OnDataReceived(rest, (uint)rest.Length);

                Assert.Equal(SystemTrimCommand.Types.Error.Busy, harness.Next(MessageId.SystemTrimCommand, SystemTrimCommand.Parser).ErrorCode);
                Assert.Equal(SystemTrimCommand.Types.Error.Success, harness.Next(MessageId.SystemTrimCommand, SystemTrimCommand.Parser).ErrorCode);
            }
        }

        [Fact]
        public void AHeaderWithALengthThatCannotBeHeldIsSkipped()
        {
            using (var harness = new EngineHarness())
            {
                // The claimed length is close to the uint maximum, a payload that cannot be held,
                // so the dispatcher must skip this header and pick up the real frame that follows.
                var bogus = new Message.Message(MessageId.Version) { Length = 0xFFFFFFF0u };
                byte[] bytes = bogus.GenerateHeader().Concat(EngineHarness.Frame(MessageId.Version, null)).ToArray();
                harness.Dispatcher.OnDataReceived(bytes, (uint)bytes.Length);

                Assert.Equal(MessageId.Version, harness.Next().Id);
            }
        }

        [Fact]
        public void MessagesWithoutPayloadHashAndCompare()
        {
            var set = new System.Collections.Generic.HashSet<Message.Message> { new Message.Message(MessageId.Version) };
            // HashSet lookups use GetHashCode and Equals, so a new Message with the same id and no
            // payload must match on both.
            Assert.Contains(new Message.Message(MessageId.Version), set);
        }

        [Fact]
        public void AZeroLengthPayloadIsAWholeMessage()
        {
            using (var harness = new EngineHarness())
            {
                byte[] twice = EngineHarness.Frame(MessageId.Version, null).Concat(EngineHarness.Frame(MessageId.Version, null)).ToArray();
                // Two bodyless frames come to 24 bytes, 12 each, all of it header.
                Assert.Equal(24, twice.Length);
                harness.Dispatcher.OnDataReceived(twice, (uint)twice.Length);

                Assert.Equal(MessageId.Version, harness.Next().Id);
                Assert.Equal(MessageId.Version, harness.Next().Id);
            }
        }
    }
}
