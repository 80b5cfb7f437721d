using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using lanleLor.Base;
using lanleLor.CommunicationModel;
using lanleLor.CommunicationModel.Interfaces;
using Xunit;

namespace DeviceTool.Tests
{
    public class PrioritizedExecutorTests
    {
        private class RecordingExecutor : IExecutor<string>
        {
            public readonly List<string> Executed = new List<string>();

            public Task ExecuteAsync(string item)
            {
                lock (Executed)
                    Executed.Add(item);
                if (item == "fail")
                    throw new System.InvalidOperationException(item);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public void Executes_higher_priority_first_and_equal_priorities_in_scheduling_order()
        {
            var recorder = new RecordingExecutor();
            using (var executor = new PrioritizedExecutor<string>(recorder))
            {
                executor.Schedule("low", Priority.Low, ExecutionMode.Once);
                executor.Schedule("normal-1", Priority.Normal, ExecutionMode.Once);
                executor.Schedule("high", Priority.High, ExecutionMode.Once);
                executor.Schedule("normal-2", Priority.Normal, ExecutionMode.Once);
                Assert.Equal(4, executor.NumberOfAllOperations);

                executor.Start();
                SpinWait.SpinUntil(() => { lock (recorder.Executed) return recorder.Executed.Count == 4; }, 5000);
            }

            Assert.Equal(new[] { "high", "normal-1", "normal-2", "low" }, recorder.Executed);
        }

        [Fact]
        public void A_failing_item_does_not_stop_the_worker()
        {
            var recorder = new RecordingExecutor();
            using (var executor = new PrioritizedExecutor<string>(recorder))
            {
                executor.Schedule("fail", Priority.High, ExecutionMode.Once);
                executor.Schedule("next", Priority.Normal, ExecutionMode.Once);
                executor.Start();
                SpinWait.SpinUntil(() => { lock (recorder.Executed) return recorder.Executed.Count == 2; }, 5000);
            }

            Assert.Equal(new[] { "fail", "next" }, recorder.Executed);
        }

        [Fact]
        public void Cyclic_elements_stay_queued_and_removal_by_priority_keeps_higher_ones()
        {
            var queue = new ThreadSafePriorityQueue<string>();
            queue.Enqueue("cyclic", (int)Priority.High);
            queue.Enqueue("once", (int)Priority.Normal);
            queue.Enqueue("low", (int)Priority.Low);

            Assert.Equal("cyclic", queue.PeekAndPushBackConditionally(e => e == "cyclic"));
            Assert.Equal(3, queue.Count);
            Assert.Equal(2, queue.CountElements((int)Priority.Normal));

            queue.RemoveAllWithSpecifiedOrSmallerPriority((int)Priority.Normal);
            Assert.Equal(1, queue.Count);
            Assert.Equal("cyclic", queue.PeekAndPushBackConditionally(e => false));
            Assert.Null(queue.PeekAndPushBackConditionally(e => false));
        }
    }
}
