/*
 * Tree nodes for the groups view, each marked with a GroupsTreeNodeType; guest-party nodes carry
 * their party in both GuestParty and Tag. FindNextGuestPartyNode walks the later visible nodes to
 * the next party node, optionally skipping seated parties.
 */
namespace SeatingArrangement
{
    using System.Windows.Forms;

    public class GroupsTreeNode : TreeNode
    {
        private GuestParty guestParty;
        private GroupsTreeNodeType type;

        public GroupsTreeNode( string text, GroupsTreeNodeType type )
            : base( text )
        {
            this.type = type;
            Name = text;
            ImageKey = "";
        }

        public GroupsTreeNode( GuestParty guestParty )
            : this( guestParty.Name, GroupsTreeNodeType.GuestParty )
        {
            this.guestParty = guestParty;
            // Name keeps the plain party name, while Text adds the seatable count, giving text
            // such as "Party A (3)".
            Text = string.Format( "{0} ({1})", guestParty.Name, guestParty.GetSeatableGuestCount() );
            Tag = this.guestParty;
            ImageKey = this.guestParty.PrimaryGroup;
        }

        public GroupsTreeNode FindNextGuestPartyNode( bool allowSeatedGuestParties )
        {
            GroupsTreeNode node = this;

            // Only visible nodes are walked, so parties under collapsed groups are skipped, and
            // the search stops at the last visible node without wrapping, returning null.
            while ( node.NextVisibleNode != null )
            {
                node = node.NextVisibleNode as GroupsTreeNode;

                if ( node != null
                        && node.type == GroupsTreeNodeType.GuestParty
                        && ( !node.GuestParty.IsSeated || allowSeatedGuestParties ) )
                    return node;
            }
            return null;
        }

        public GuestParty GuestParty 
        { 
            get { return guestParty; }
            set { guestParty = value; }
        }

        public GroupsTreeNodeType Type { get { return this.type; } }
    }
}
