/*
 * Builds a vertically stacked, scrollable area of badge pages inside a holder widget and keeps an
 * index from each ChallengeType to the badge view that shows it. The constructor creates the
 * scroll area with its content laid out once, attaches it to the holder, counts the pages, indexes
 * the views, sets a bounce scroll behaviour and wires the navigator-hiding event to the scrollable
 * object. Callers then lower the page count one step at a time; once it falls to one or below,
 * scrolling is turned off and the navigator hidden.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext.Exceptions;
using Monosyne.Ext.Layouts.V3;
using Monosyne.Scene;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Challenges;
using ZALVETIA.Common.UserInterface.UserCenter.UserProfile.Medals;
using System;
using System.Collections.Generic;

namespace ZALVETIA.Common.UserInterface.UserCenter.UserProfile
{
    public class UserProfileBadgesScrollWrapper : IDisposable
    {
        #region Events

        /// <summary>
        /// Action что бы отключить навигатор в подменю.
        /// </summary>
        public event Action DisableNavigator;

        #endregion

        #region Public Properties

        /// <summary>
        /// Кол-во страниц с бейджами.
        /// </summary>
        public int PageCount { get; private set; }

        /// <summary>
        /// Created once in the constructor, added as a child of the holder and disposed by Dispose.
        /// </summary>
        public ScrollAreaNode ScrollArea { get; }

        /// <summary>
        /// Список всех возможных вью для бейджей, для обновления из вне.
        /// </summary>
        public Dictionary<ChallengeType, UserBadgesView> BadgesViews { get; }

        #endregion

        #region Constructors

        public UserProfileBadgesScrollWrapper(IReadOnlyList<BadgesPage> badgesPages, WidgetNode holder, Game game, Size contentSize, IScrollableObject scrollableObject)
        {
            this.ScrollArea = this.CreateArea(badgesPages, game, contentSize, holder);
            holder.AddChild(this.ScrollArea);

            // Fix area.
            this.ScrollArea.BoundingRect = new Rectangle(0, 0, holder.BoundingRect.Size().Width, 0);

            this.PageCount = badgesPages.Count;
            // Merges every page's BadgeView map into one dictionary; see GetUserProfileBadges for
            // the duplicate-key rule.
            this.BadgesViews = this.GetUserProfileBadges(badgesPages);

            this.ScrollArea.ScrollBehaviour = new BounceableScrollBehavior(game.FramePulse) { AccelEpsilon = 5, Damping = 8, Resistance = 0 };

            // IncreasePages raises this event, so the scrollable object's navigation container is
            // hidden at the same moment the scroll area is disabled.
            this.DisableNavigator += scrollableObject.NavigationsContainer_Hide;
        }

        #endregion

        #region Private methods

        private ScrollAreaNode CreateArea(IReadOnlyList<BadgesPage> badgesPages, Game game, Size contentSize, WidgetNode holder)
        {
            ScrollAreaNode scrollNode = new ScrollAreaNode(game, contentSize);

            // Touches are accepted over the full holder size as it is at construction time; a
            // later change to the holder's size is not applied here.
            scrollNode.TouchableArea = new Rectangle(0, 0, holder.BoundingRect.Size().Width, holder.BoundingRect.Size().Height);

            LinearLayout layout = this.CreateLayout(badgesPages, game);

            scrollNode.AddContent(layout);

            return scrollNode;
        }

        private LinearLayout CreateLayout(IReadOnlyList<BadgesPage> badgesPages, Game game)
        {
            LinearLayout layout = new LinearLayout(game, LinearLayout.Direction.Vertical);

            foreach (BadgesPage page in badgesPages)
            {
                layout.Add(page);
            }

            // Layout runs once here, after every page has been added; nothing in this class lays
            // the pages out again.
            layout.Layout();

            return layout;
        }

        private Dictionary<ChallengeType, UserBadgesView> GetUserProfileBadges(IReadOnlyList<BadgesPage> badgesPages)
        {
            Dictionary<ChallengeType, UserBadgesView> badgeDict = new Dictionary<ChallengeType, UserBadgesView>();

            foreach (BadgesPage page in badgesPages)
            {
                foreach (ChallengeType type in page.BadgeView.Keys)
                {
                    // Add throws ArgumentException if two pages share a ChallengeType, so each
                    // type must appear on only one page; an empty page list yields an empty
                    // dictionary.
                    badgeDict.Add(type, page.BadgeView[type]);
                }
            }

            return badgeDict;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Метод уменьшает кол-во страниц, если их не больше одной, то к скроллу применяется disable.
        /// </summary>
        public void IncreasePages()
        {
            // Example: starting from 3 pages, the first call leaves 2 and nothing else changes;
            // the second leaves 1, which disables the scroll area and raises DisableNavigator.
            // Further calls keep lowering the count and repeat both steps.
            this.PageCount--;

            if (this.PageCount <= 1)
            {
                this.ScrollArea.Disabled = true;
                this.DisableNavigator?.Invoke();
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            // Only the scroll area is disposed here.
            this.ScrollArea.Dispose();
        }

        #endregion
    }
}
