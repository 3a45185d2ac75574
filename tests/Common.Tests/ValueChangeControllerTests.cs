/*
 * Exercises ValueChangeController's edit session: Init opens it, setting Value records edits, and
 * Cancel or Accept closes it. Each step raises ValueChanged with its action and value, which the
 * shared handler records as text.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Torrimex.Navsuite.Common.Tests
{
    public class ValueChangeControllerTests
    {
        private List<string> _Events = new List<string>();

        private ValueChangeController<int> CreateController()
        {
            ValueChangeController<int> controller = new ValueChangeController<int>();
            // Each event becomes "Action Value", for example "Cancel 1", so a whole sequence can
            // be checked with one list.
            controller.ValueChanged += (sender, args) => _Events.Add(args.Action + " " + args.Value);
            return controller;
        }

        [Fact]
        public void Edit_IsCancelledOrAccepted()
        {
            ValueChangeController<int> controller = CreateController();

            controller.Init(1);
            controller.Value = 2;
            // Cancel returns and reports the value from Init, not the edited 2, while Accept
            // returns the edited 4.
            Assert.Equal(1, controller.Cancel());
            Assert.False(controller.IsActive);

            controller.Init(3);
            controller.Value = 4;
            Assert.Equal(4, controller.Accept());
            Assert.False(controller.IsActive);

            Assert.Equal(new[] { "Init 1", "Edit 2", "Cancel 1", "Init 3", "Edit 4", "Accept 4" }, _Events);
        }

        [Fact]
        public void Listeners_AreQuietedOrRemoved()
        {
            ValueChangeController<int> controller = CreateController();
            controller.Init(1);

            // With EnableNotify off, the value still changes but no event is raised; turning it
            // back on does not replay the missed edit.
            controller.EnableNotify = false;
            controller.Value = 2;
            Assert.Equal(2, controller.Value);

            controller.EnableNotify = true;
            controller.RemoveAllListeners();
            controller.Value = 3;

            Assert.Equal(new[] { "Init 1" }, _Events);
        }

        [Fact]
        public void FinishedEdit_ThrowsUntilInitReopensIt()
        {
            ValueChangeController<int> controller = CreateController();
            controller.Init(1);
            controller.Accept();

            // A closed session rejects a second Accept or Cancel until Init opens a new one.
            Assert.Throws<InvalidOperationException>(() => controller.Accept());
            Assert.Throws<InvalidOperationException>(() => controller.Cancel());

            controller.Init(5);
            Assert.True(controller.IsActive);
            Assert.Equal(5, controller.Cancel());
        }
    }
}
