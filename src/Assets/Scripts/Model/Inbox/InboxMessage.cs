/*
 * InboxMessage wraps a list of UserNotify pages, and UserNotify itself has no members.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Model.Inbox
{
    public class InboxMessage
    {
        public List<UserNotify> Pages;
    }

    public class UserNotify
    {
    }
}
