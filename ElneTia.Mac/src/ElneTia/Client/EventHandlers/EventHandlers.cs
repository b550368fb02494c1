/*
 * Declares EntitiesPersistedEventHandler, an ICommitEventHandler with no members of its own.
 */
using ElneTia.Interfaces;

namespace ElneTia.Client.EventHandlers
{
    public class EntitiesPersistedEventHandler : ICommitEventHandler { }
}
