/*
 * Tests three extension helpers: an in-place list Update that returns how many elements it
 * touched, the disposable lock scope from ReaderWriterLockSlim.Read, and EnsureLeadingBackslash.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using PhotoRecoveryWPF.CustomizedClass;
using PhotoRecoveryWPF.DataClasses.Helper;
using Xunit;

namespace PhotosRecovery.Tests
{
    public class HelperTests
    {
        class Item { public int Value; }

        [Fact]
        public void UpdateChangesEveryElementInPlaceAndRefusesValueTypes()
        {
            var items = new List<Item> { new Item { Value = 1 }, new Item { Value = 2 } };
            // Update changes the referenced items themselves, so the same list reads 10 and 20
            // afterwards.
            Assert.Equal(2, items.Update(i => i.Value *= 10));
            Assert.Equal(new[] { 10, 20 }, items.ConvertAll(i => i.Value));
            // A list of a value type such as int throws NotSupportedException, even with an empty
            // action.
            Assert.Throws<NotSupportedException>(() => new List<int> { 1 }.Update(i => { }));
        }

        [Fact]
        public void ReadScopeHoldsTheWriteLockUntilDisposedOnce()
        {
            var rw = new ReaderWriterLockSlim();
            IDisposable scope = rw.Read();
            Assert.True(rw.IsWriteLockHeld);
            scope.Dispose();
            // The second Dispose must do nothing, because exiting a write lock that is no longer
            // held would throw SynchronizationLockException.
            scope.Dispose();
            Assert.False(rw.IsWriteLockHeld);
        }

        [Fact]
        public void LeadingBackslashIsAddedUnlessThePathStartsWithOne()
        {
            Assert.Equal("\\DCIM\\a.jpg", "DCIM\\a.jpg".EnsureLeadingBackslash());
            Assert.Equal("\\a.jpg", "\\a.jpg".EnsureLeadingBackslash());
        }
    }
}
