/*
 * Fills a tournament threshold panel with the user's avatar, name, current score and threshold
 * score, and exposes two icon holders for callers. The avatar provider comes in through the
 * constructor and is used only by SetAvatar. InitializeComponents must have run before SetAvatar
 * or SetThresholdInfo, since both write to nodes it assigns.
 */
using System.Threading;
using ZALVETIA.Common.Model;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    [SceneResource("Tournaments/Popup/threshold.object")]
    public class TournamentsThresholdUiControl : UiControl, ITournamentsThreshold
    {
	    /// <summary>
	    /// Supplied once by the constructor and read only in SetAvatar.
	    /// </summary>
	    private readonly IUserAvatarProvider _userAvatarProvider;
        protected ControlNode _content;
        protected RenderStatesNode _iconSPT;
        protected BitmapTextNode _amountSPT;
        protected SpriteNode _userPanel;
        protected RenderStatesNode _scorePPHolder;
        protected RenderStatesNode _iconSPP;
        protected ContainerNode _userIconHolder;
        protected BitmapTextNode _userName;
        protected ContainerNode _iconSPTHolder;
        protected BitmapTextNode _scorePPHolderamountSPT;
        protected ContainerNode _iconSPPHolder;


        public ContainerNode IconTopHolder => _iconSPTHolder;
        public ContainerNode IconProgressHolder => _iconSPPHolder;


        public TournamentsThresholdUiControl(ContainerNode node, IUserAvatarProvider userAvatarProvider) : base(node)
        {
	        _userAvatarProvider = userAvatarProvider;
        }
        
        public void SetAvatar(string avatarId, string userSnId,  string userName)
        { 
	        // default(CancellationToken) is CancellationToken.None, so this call gives the
	        // provider no way to be cancelled from here. The name text is written as soon as the
	        // call returns.
	        _userAvatarProvider.AddSmallAvatar(_userIconHolder, avatarId, userSnId, default(CancellationToken));
	        _userName.TextRenderer.Text = userName;
        }
        
        public void SetThresholdInfo(long score, long scoreThreshold)
        {
            // The threshold goes to the amountSPT node found under content, and the player's score
            // to the amountSPT inside scorePPHolder; swapping the arguments swaps the two
            // displays.
            _amountSPT.TextRenderer.Text = scoreThreshold.ToCommaSeparatedString();
            _scorePPHolderamountSPT.TextRenderer.Text = score.ToCommaSeparatedString();
        }

        public void ShowIntroAnimation()
        {
            Content_Show();
        }

        public void Content_Show()
        {
            _content.StateMachine.SendEvent("show");
        }

        public void Content_Hide()
        {
            _content.StateMachine.SendEvent("hide");
        }
        protected override void InitializeComponents()
        {
            _content = _sceneObject.FindById<ControlNode>("content");
            _iconSPT = _content.FindById<RenderStatesNode>("iconSPT");
            _amountSPT = _content.FindById<BitmapTextNode>("amountSPT");
            _userPanel = _content.FindById<SpriteNode>("userPanel");
            _scorePPHolder = _content.FindById<RenderStatesNode>("scorePPHolder");
            _iconSPP = _content.FindById<RenderStatesNode>("iconSPP");
            _userIconHolder = _content.FindById<ContainerNode>("userIconHolder");
            _userName = _content.FindById<BitmapTextNode>("userName");
            _iconSPTHolder = _iconSPT.FindById<ContainerNode>("iconSPTHolder");
            // Two nodes share the id amountSPT. This one is searched under scorePPHolder and the
            // other under content, and both parents must be assigned on earlier lines.
            _scorePPHolderamountSPT = _scorePPHolder.FindById<BitmapTextNode>("amountSPT");
            _iconSPPHolder = _iconSPP.FindById<ContainerNode>("iconSPPHolder");
            base.InitializeComponents();
        }
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
        }
    }
}
