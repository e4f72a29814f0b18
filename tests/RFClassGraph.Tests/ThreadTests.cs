using RFClassGraphExt;
using Xunit;

namespace RFClassGraph.Tests
{
    public class ThreadTests
    {
        [Fact]
        public void TheTopOfTheStackIsTheCurrentCaller()
        {
            Thread thread = new Thread();
            Assert.Null(thread.GetCurrentFunction());

            thread.Enter(1);
            thread.Enter(2);
            Assert.Equal(2u, thread.GetCurrentFunction());

            thread.Leave(2);
            Assert.Equal(1u, thread.GetCurrentFunction());
        }

        [Fact]
        public void ALeaveForACallEnteredBeforeAResetIsIgnored()
        {
            // After a functions reset the stack is new, so a call in progress at the reset
            // returns to an empty stack.
            Thread thread = new Thread();
            thread.Leave(1);
            Assert.Null(thread.GetCurrentFunction());
        }
    }
}
