/*
 * Checks how operations posted to an agent complete. The Completion task carries a handler's
 * result from a sync or an async handler, a throwing handler faults it, and an operation whose
 * token is already cancelled ends as cancelled with no handler call. Square has two handlers, and
 * the test expects only one of them to run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solvario.Agents;
using Xunit;

namespace Solvario.Agents.Tests
{
    public sealed class OperationTests
    {
        private sealed class Square : Operation<Int32, Empty>
        {
            /// <summary>
            /// The token goes to the base class; only Square takes one, and the cancellation test
            /// relies on it.
            /// </summary>
            public Square(Int32 value, CancellationToken cancellationToken = default(CancellationToken)) : base(cancellationToken)
            {
                Value = value;
            }

            public Int32 Value { get; private set; }
        }

        private sealed class AsyncSquare : Operation<Int32, Empty>
        {
            public Int32 Value { get; set; }
        }

        private sealed class Fail : Operation<String, Empty>
        {
        }

        private sealed class FailAsync : Operation<String, Empty>
        {
        }

        private sealed class CalculatingAgent : Agent<TestEnvironment, AgentOptions>
        {
            public CalculatingAgent() : base(new TestEnvironment(), AgentOptions.Empty)
            {
            }

            public Int32 SquareCalls;

            [OperationHandler]
            private Int32 _HandleSquare(Square square)
            {
                Interlocked.Increment(ref SquareCalls);
                return square.Value * square.Value;
            }

            /// <summary>
            /// A second handler for Square that calls the first, so SquareCalls counts a call from
            /// either one; an expected count of one means a single handler ran for the operation.
            /// </summary>
            [OperationHandler]
            private Int32 _HandleSquareAgain(Square square)
            {
                return _HandleSquare(square);
            }

            [OperationHandler]
            private async Task<Int32> _HandleAsyncSquare(AsyncSquare square)
            {
                await Task.Yield();
                return square.Value * square.Value;
            }

            [OperationHandler]
            private String _HandleFail(Fail fail)
            {
                throw new InvalidOperationException("sync");
            }

            [OperationHandler]
            private async Task<String> _HandleFailAsync(FailAsync fail)
            {
                await Task.Yield();
                throw new InvalidOperationException("async");
            }
        }

        [Fact]
        public void PostedOperationsCompleteWithTheResultOfOneHandler()
        {
            using (var agent = new CalculatingAgent())
            {
                var square = new Square(7);
                var asyncSquare = new AsyncSquare { Value = 5 };

                agent.Post(square);
                agent.Post(asyncSquare);

                // A bounded wait comes before reading Result, so a missing completion fails the
                // assertion instead of blocking.
                Assert.True(square.Completion.Wait(Wait.Timeout));
                Assert.True(asyncSquare.Completion.Wait(Wait.Timeout));
                Assert.Equal(49, square.Completion.Result);
                Assert.Equal(25, asyncSquare.Completion.Result);

                // Completing and waiting makes sure no handler is still running when SquareCalls
                // is read.
                agent.Complete(false);
                agent.Completion.Wait(Wait.Timeout);
                Assert.Equal(1, agent.SquareCalls);
            }
        }

        [Fact]
        public void ThrowingHandlersFaultTheOperationSyncAndAsync()
        {
            using (var agent = new CalculatingAgent())
            {
                // The same steps run for a handler that throws synchronously and for one that
                // throws after awaiting; both must fault the operation.
                foreach (var fail in new Operation<String, Empty>[] { new Fail(), new FailAsync() })
                {
                    agent.Post(fail);

                    // Wait on a faulted task throws an AggregateException that wraps the handler's
                    // exception.
                    var exception = Assert.Throws<AggregateException>(() => fail.Completion.Wait(Wait.Timeout));
                    Assert.IsType<InvalidOperationException>(exception.InnerException);
                    Assert.True(fail.Completion.IsFaulted);
                }
            }
        }

        [Fact]
        public void OperationCancelledBeforeItRunsCompletesCancelledWithoutCallingTheHandler()
        {
            using (var agent = new CalculatingAgent())
            using (var cancellation = new CancellationTokenSource())
            {
                // The token is cancelled before the operation is even created, so it is already
                // cancelled when the agent reaches it.
                cancellation.Cancel();
                var square = new Square(3, cancellation.Token);

                agent.Post(square);

                Assert.Throws<AggregateException>(() => square.Completion.Wait(Wait.Timeout));
                // IsCanceled separates this outcome from a fault, since Wait throws
                // AggregateException in both cases.
                Assert.True(square.Completion.IsCanceled);
                Assert.Equal(0, agent.SquareCalls);
            }
        }
    }
}
