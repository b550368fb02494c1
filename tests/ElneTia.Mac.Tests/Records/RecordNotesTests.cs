/*
 * Tests editing the Baxter ride's notes. Changing Notes sets IsNotesDirty, and CancelNotes
 * restores the seeded text and clears the flag. SaveNotes clears the flag and writes the text to
 * both the local store and the fake server. Reopening from a new calendar shows the saved text,
 * not marked dirty.
 */
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ElneTia.Client.Domain;
using ElneTia.Interfaces.Repository;
using ElneTia.Mac.Tests.Calendar;
using Xunit;

namespace ElneTia.Mac.Tests.Records
{
    public class RecordNotesTests
    {
        [Fact]
        public async Task EditedNotesAreDirtyUntilSavedLocallyAndOnTheServerOrCancelled()
        {
            using var calendar = await CalendarHost.Start();
            var ride = await RecordHost.Open(calendar, 3);
            Assert.Equal("Felt strong on the last one.", ride.Notes);
            Assert.False(ride.IsNotesDirty);

            ride.Notes = "Legs were heavy.";
            Assert.True(ride.IsNotesDirty);
            await ride.CancelNotes.Execute();
            Assert.Equal(("Felt strong on the last one.", false), (ride.Notes, ride.IsNotesDirty));

            ride.Notes = "Felt strong. New saddle works.";
            await ride.SaveNotes.Execute();
            Assert.False(ride.IsNotesDirty);
            // The local record is found by name, and its Id is then used to find the server's
            // copy.
            var local = calendar.Host.Get<ICanQueryByLinq<WorkoutRecord>>().Query().ToList().Single(x => x.Name == "Baxter");
            Assert.Equal("Felt strong. New saddle works.", local.Notes);
            Assert.Equal("Felt strong. New saddle works.", calendar.Server.Store.WorkoutRecords.Single(x => x.Id == local.Id).Notes);

            // Reopened, the ride shows the saved notes.
            var again = await RecordHost.Open(calendar, 3);
            Assert.Equal(("Felt strong. New saddle works.", false), (again.Notes, again.IsNotesDirty));
        }
    }
}
