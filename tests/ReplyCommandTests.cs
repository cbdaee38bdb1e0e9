/*
 * Checks that ReplyCommand passes Execute's parameter to its action, and that CanExecute returns
 * true without a predicate and otherwise returns the predicate's answer.
 */
using Welnofen.Wpf.Base;
using Xunit;

namespace Welnofen.Tests
{
    public class ReplyCommandTests
    {
        [Fact]
        public void ExecuteHandsItsParameterToTheAction()
        {
            object received = null;
            new ReplyCommand(item => received = item).Execute("file");

            Assert.Equal("file", received);
        }

        [Fact]
        public void CanExecuteAsksThePredicateWhenThereIsOne()
        {
            // With no predicate, even a null parameter counts as executable.
            Assert.True(new ReplyCommand(item => { }).CanExecute(null));

            var command = new ReplyCommand(item => { }, item => item is int);
            Assert.True(command.CanExecute(1));
            Assert.False(command.CanExecute("1"));
        }
    }
}
