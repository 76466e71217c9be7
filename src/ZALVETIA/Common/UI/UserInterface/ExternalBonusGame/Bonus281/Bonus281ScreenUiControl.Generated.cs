/*
 * Binds the nodes of a bonus game popup scene to typed protected fields, so that the rest of the
 * class can work with nodes directly instead of searching by id each time. The constructor only
 * passes the root node to the PopupV3Layout base and sets no field. InitializeComponents does all
 * the binding. It starts from _sceneObject and walks down the tree, searching each later node
 * inside a parent field that an earlier statement has already set. Lookups go down to the text
 * labels four levels below the root, and the base InitializeComponents runs only after all of
 * them.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.ExternalBonusGame.Bonus281
{
    [DynamicSceneResource("SlotBonuses/Bonus{281}/bonusGame.object")]
    public partial class Bonus281ScreenUiControl : PopupV3Layout<ExternalBonusGameScreenResult>, IExternalBonusGameScreen
    {
#pragma warning disable 0108, 0114
        protected ContainerNode _prizes;
        /// <summary>
        /// Found directly from the scene root, like _backgroundSound. No lookup anywhere in this
        /// class is done under it.
        /// </summary>
        protected ControlNode _prizes_sound;
        /// <summary>
        /// Parent of the 25 position_N containers. It is reached only through the capitalised id
        /// CharacterPositionsPlaceholders, so the field's lowercase spelling plays no part in the
        /// search.
        /// </summary>
        protected ContainerNode _characterPositionsPlaceholders;
        /// <summary>
        /// The only text label searched directly from the scene root. Every other BitmapTextNode
        /// field below is reached through a jackpot entry or through a reward or dimmed_reward
        /// node.
        /// </summary>
        protected BitmapTextNode _win_text;
        /// <summary>
        /// Declared as a plain ControlNode, yet it is the parent of the 16 ButtonNode lookups.
        /// FindById is therefore called on control nodes as well as on containers.
        /// </summary>
        protected ControlNode _items;
        /// <summary>
        /// Container for the five jackpot_N entries. Each entry in turn owns one Value label, so
        /// two levels of lookups hang below this panel.
        /// </summary>
        protected ContainerNode _jackpot_panel;
        /// <summary>
        /// Searched from the scene root under the id Character, not inside any position container.
        /// The per-position CharacterPlaceHolder nodes are separate fields further down, and no
        /// lookup is done under this node.
        /// </summary>
        protected ControlNode _character;
        /// <summary>
        /// Searched from the scene root rather than from _jackpot_panel, even though the names are
        /// related. Nothing is looked up beneath it.
        /// </summary>
        protected ControlNode _jackpotsWinAnim;
        /// <summary>
        /// Parent of 14 direct lookups: the nine progress_N steps plus five other nodes. One of
        /// those five, _progressBarFlyHolders, is itself the parent of ten more containers.
        /// </summary>
        protected ContainerNode _progress_bar;
        /// <summary>
        /// A root-level node, distinct from the 25 FlyParticlesPlaceHolder containers and the ten
        /// ProgressBarFlyHolder containers. None of those is searched under it.
        /// </summary>
        protected ControlNode _flyParticles;
        /// <summary>
        /// Parent of _pages, which is the only lookup done under it. It must therefore be assigned
        /// before the pages lookup.
        /// </summary>
        protected ControlNode _tooltip;
        /// <summary>
        /// The last of the twelve root-level fields. These twelve are the only lookups that go
        /// through _sceneObject; every other field is searched inside one of them or inside their
        /// descendants.
        /// </summary>
        protected ControlNode _backgroundSound;
        /// <summary>
        /// Tile fields _prize_0 to _prize_24 are typed ControlNode. Each tile is the parent under
        /// which its own reward and dimmed_reward nodes are searched. The index in the field name
        /// matches the index in the id, so _prize_7 holds the node with id prize_7.
        /// </summary>
        protected ControlNode _prize_0;
        protected ControlNode _prize_1;
        protected ControlNode _prize_2;
        protected ControlNode _prize_3;
        protected ControlNode _prize_4;
        protected ControlNode _prize_5;
        protected ControlNode _prize_6;
        protected ControlNode _prize_7;
        protected ControlNode _prize_8;
        protected ControlNode _prize_9;
        protected ControlNode _prize_10;
        protected ControlNode _prize_11;
        protected ControlNode _prize_12;
        protected ControlNode _prize_13;
        protected ControlNode _prize_14;
        protected ControlNode _prize_15;
        protected ControlNode _prize_16;
        protected ControlNode _prize_17;
        protected ControlNode _prize_18;
        protected ControlNode _prize_19;
        protected ControlNode _prize_20;
        protected ControlNode _prize_21;
        protected ControlNode _prize_22;
        protected ControlNode _prize_23;
        protected ControlNode _prize_24;
        /// <summary>
        /// Position containers _position_0 to _position_24 cover the same 0 to 24 range as the
        /// tiles. Each one is searched for two children, CharacterPlaceHolder and
        /// FlyParticlesPlaceHolder, so the 25 containers yield 50 placeholder fields.
        /// </summary>
        protected ContainerNode _position_0;
        protected ContainerNode _position_1;
        protected ContainerNode _position_2;
        protected ContainerNode _position_3;
        protected ContainerNode _position_4;
        protected ContainerNode _position_5;
        protected ContainerNode _position_6;
        protected ContainerNode _position_7;
        protected ContainerNode _position_8;
        protected ContainerNode _position_9;
        protected ContainerNode _position_10;
        protected ContainerNode _position_11;
        protected ContainerNode _position_12;
        protected ContainerNode _position_13;
        protected ContainerNode _position_14;
        protected ContainerNode _position_15;
        protected ContainerNode _position_16;
        protected ContainerNode _position_17;
        protected ContainerNode _position_18;
        protected ContainerNode _position_19;
        protected ContainerNode _position_20;
        protected ContainerNode _position_21;
        protected ContainerNode _position_22;
        protected ContainerNode _position_23;
        protected ContainerNode _position_24;
        /// <summary>
        /// The 16 pick buttons are the only ButtonNode fields in the class. Each one also owns an
        /// arrow child that is searched inside it.
        /// </summary>
        protected ButtonNode _item_0;
        protected ButtonNode _item_1;
        protected ButtonNode _item_2;
        protected ButtonNode _item_3;
        protected ButtonNode _item_4;
        protected ButtonNode _item_5;
        protected ButtonNode _item_6;
        protected ButtonNode _item_7;
        protected ButtonNode _item_8;
        protected ButtonNode _item_9;
        protected ButtonNode _item_10;
        protected ButtonNode _item_11;
        protected ButtonNode _item_12;
        protected ButtonNode _item_13;
        protected ButtonNode _item_14;
        protected ButtonNode _item_15;
        /// <summary>
        /// The five jackpot entries. Each entry's label is the matching Value field; for example,
        /// _jackpot_3Value is searched inside _jackpot_3 and nowhere else.
        /// </summary>
        protected ControlNode _jackpot_0;
        protected ControlNode _jackpot_1;
        protected ControlNode _jackpot_2;
        protected ControlNode _jackpot_3;
        protected ControlNode _jackpot_4;
        /// <summary>
        /// Nine progress step nodes, numbered 0 to 8. They are plain controls, and no lookup is
        /// done beneath any of them.
        /// </summary>
        protected ControlNode _progress_0;
        protected ControlNode _progress_1;
        protected ControlNode _progress_2;
        protected ControlNode _progress_3;
        protected ControlNode _progress_4;
        protected ControlNode _progress_5;
        protected ControlNode _progress_6;
        protected ControlNode _progress_7;
        protected ControlNode _progress_8;
        /// <summary>
        /// This field and the next four are also children of _progress_bar. _pages, which follows
        /// them, is the exception and is found under _tooltip.
        /// </summary>
        protected ControlNode _top_jackpot;
        protected ControlNode _progressAnimation;
        protected ControlNode _totalWinAnim;
        protected ControlNode _progressBarController;
        /// <summary>
        /// Sits under _progress_bar and is itself the parent of the ten ProgressBarFlyHolder_N
        /// containers, so it must be assigned before any of them. It is typed ContainerNode, unlike
        /// the four other non-step progress bar nodes.
        /// </summary>
        protected ContainerNode _progressBarFlyHolders;
        /// <summary>
        /// Found under _tooltip. No lookup is done under _pages itself.
        /// </summary>
        protected ControlNode _pages;
        /// <summary>
        /// Ten holders, numbered 0 to 9. That is one more than the nine progress steps, and nothing
        /// in this class ties a holder index to a step index.
        /// </summary>
        protected ContainerNode _progressBarFlyHolder_0;
        protected ContainerNode _progressBarFlyHolder_1;
        protected ContainerNode _progressBarFlyHolder_2;
        protected ContainerNode _progressBarFlyHolder_3;
        protected ContainerNode _progressBarFlyHolder_4;
        protected ContainerNode _progressBarFlyHolder_5;
        protected ContainerNode _progressBarFlyHolder_6;
        protected ContainerNode _progressBarFlyHolder_7;
        protected ContainerNode _progressBarFlyHolder_8;
        protected ContainerNode _progressBarFlyHolder_9;
        /// <summary>
        /// Reward node of tile 0. The 25 reward fields follow the tile numbering, and each one is
        /// the parent of its _prize_Nrewardvalue label.
        /// </summary>
        protected ControlNode _prize_0reward;
        protected ControlNode _prize_1reward;
        protected ControlNode _prize_2reward;
        protected ControlNode _prize_3reward;
        protected ControlNode _prize_4reward;
        protected ControlNode _prize_5reward;
        protected ControlNode _prize_6reward;
        protected ControlNode _prize_7reward;
        protected ControlNode _prize_8reward;
        protected ControlNode _prize_9reward;
        protected ControlNode _prize_10reward;
        protected ControlNode _prize_11reward;
        protected ControlNode _prize_12reward;
        protected ControlNode _prize_13reward;
        protected ControlNode _prize_14reward;
        protected ControlNode _prize_15reward;
        protected ControlNode _prize_16reward;
        protected ControlNode _prize_17reward;
        protected ControlNode _prize_18reward;
        protected ControlNode _prize_19reward;
        protected ControlNode _prize_20reward;
        protected ControlNode _prize_21reward;
        protected ControlNode _prize_22reward;
        protected ControlNode _prize_23reward;
        protected ControlNode _prize_24reward;
        /// <summary>
        /// The second child of each tile, under the id dimmed_reward. Every tile has one reward
        /// field and one dimmed_reward field, so 25 tiles give 50 nodes here and, later, 50 value
        /// labels.
        /// </summary>
        protected ControlNode _prize_0dimmed_reward;
        protected ControlNode _prize_1dimmed_reward;
        protected ControlNode _prize_2dimmed_reward;
        protected ControlNode _prize_3dimmed_reward;
        protected ControlNode _prize_4dimmed_reward;
        protected ControlNode _prize_5dimmed_reward;
        protected ControlNode _prize_6dimmed_reward;
        protected ControlNode _prize_7dimmed_reward;
        protected ControlNode _prize_8dimmed_reward;
        protected ControlNode _prize_9dimmed_reward;
        protected ControlNode _prize_10dimmed_reward;
        protected ControlNode _prize_11dimmed_reward;
        protected ControlNode _prize_12dimmed_reward;
        protected ControlNode _prize_13dimmed_reward;
        protected ControlNode _prize_14dimmed_reward;
        protected ControlNode _prize_15dimmed_reward;
        protected ControlNode _prize_16dimmed_reward;
        protected ControlNode _prize_17dimmed_reward;
        protected ControlNode _prize_18dimmed_reward;
        protected ControlNode _prize_19dimmed_reward;
        protected ControlNode _prize_20dimmed_reward;
        protected ControlNode _prize_21dimmed_reward;
        protected ControlNode _prize_22dimmed_reward;
        protected ControlNode _prize_23dimmed_reward;
        protected ControlNode _prize_24dimmed_reward;
        /// <summary>
        /// One placeholder for each position, searched inside position_N. For example,
        /// _position_5CharacterPlaceHolder is the CharacterPlaceHolder child of _position_5 and of
        /// no other position.
        /// </summary>
        protected ContainerNode _position_0CharacterPlaceHolder;
        protected ContainerNode _position_1CharacterPlaceHolder;
        protected ContainerNode _position_2CharacterPlaceHolder;
        protected ContainerNode _position_3CharacterPlaceHolder;
        protected ContainerNode _position_4CharacterPlaceHolder;
        protected ContainerNode _position_5CharacterPlaceHolder;
        protected ContainerNode _position_6CharacterPlaceHolder;
        protected ContainerNode _position_7CharacterPlaceHolder;
        protected ContainerNode _position_8CharacterPlaceHolder;
        protected ContainerNode _position_9CharacterPlaceHolder;
        protected ContainerNode _position_10CharacterPlaceHolder;
        protected ContainerNode _position_11CharacterPlaceHolder;
        protected ContainerNode _position_12CharacterPlaceHolder;
        protected ContainerNode _position_13CharacterPlaceHolder;
        protected ContainerNode _position_14CharacterPlaceHolder;
        protected ContainerNode _position_15CharacterPlaceHolder;
        protected ContainerNode _position_16CharacterPlaceHolder;
        protected ContainerNode _position_17CharacterPlaceHolder;
        protected ContainerNode _position_18CharacterPlaceHolder;
        protected ContainerNode _position_19CharacterPlaceHolder;
        protected ContainerNode _position_20CharacterPlaceHolder;
        protected ContainerNode _position_21CharacterPlaceHolder;
        protected ContainerNode _position_22CharacterPlaceHolder;
        protected ContainerNode _position_23CharacterPlaceHolder;
        protected ContainerNode _position_24CharacterPlaceHolder;
        /// <summary>
        /// The second placeholder of each position, searched inside the same position container as
        /// its CharacterPlaceHolder sibling.
        /// </summary>
        protected ContainerNode _position_0FlyParticlesPlaceHolder;
        protected ContainerNode _position_1FlyParticlesPlaceHolder;
        protected ContainerNode _position_2FlyParticlesPlaceHolder;
        protected ContainerNode _position_3FlyParticlesPlaceHolder;
        protected ContainerNode _position_4FlyParticlesPlaceHolder;
        protected ContainerNode _position_5FlyParticlesPlaceHolder;
        protected ContainerNode _position_6FlyParticlesPlaceHolder;
        protected ContainerNode _position_7FlyParticlesPlaceHolder;
        protected ContainerNode _position_8FlyParticlesPlaceHolder;
        protected ContainerNode _position_9FlyParticlesPlaceHolder;
        protected ContainerNode _position_10FlyParticlesPlaceHolder;
        protected ContainerNode _position_11FlyParticlesPlaceHolder;
        protected ContainerNode _position_12FlyParticlesPlaceHolder;
        protected ContainerNode _position_13FlyParticlesPlaceHolder;
        protected ContainerNode _position_14FlyParticlesPlaceHolder;
        protected ContainerNode _position_15FlyParticlesPlaceHolder;
        protected ContainerNode _position_16FlyParticlesPlaceHolder;
        protected ContainerNode _position_17FlyParticlesPlaceHolder;
        protected ContainerNode _position_18FlyParticlesPlaceHolder;
        protected ContainerNode _position_19FlyParticlesPlaceHolder;
        protected ContainerNode _position_20FlyParticlesPlaceHolder;
        protected ContainerNode _position_21FlyParticlesPlaceHolder;
        protected ContainerNode _position_22FlyParticlesPlaceHolder;
        protected ContainerNode _position_23FlyParticlesPlaceHolder;
        protected ContainerNode _position_24FlyParticlesPlaceHolder;
        /// <summary>
        /// One arrow for each pick button, found inside that button. _item_9arrow belongs to
        /// _item_9.
        /// </summary>
        protected ControlNode _item_0arrow;
        protected ControlNode _item_1arrow;
        protected ControlNode _item_2arrow;
        protected ControlNode _item_3arrow;
        protected ControlNode _item_4arrow;
        protected ControlNode _item_5arrow;
        protected ControlNode _item_6arrow;
        protected ControlNode _item_7arrow;
        protected ControlNode _item_8arrow;
        protected ControlNode _item_9arrow;
        protected ControlNode _item_10arrow;
        protected ControlNode _item_11arrow;
        protected ControlNode _item_12arrow;
        protected ControlNode _item_13arrow;
        protected ControlNode _item_14arrow;
        protected ControlNode _item_15arrow;
        /// <summary>
        /// Text labels for the five jackpot entries. They are typed BitmapTextNode, so the scene
        /// nodes with id Value must be text nodes.
        /// </summary>
        protected BitmapTextNode _jackpot_0Value;
        protected BitmapTextNode _jackpot_1Value;
        protected BitmapTextNode _jackpot_2Value;
        protected BitmapTextNode _jackpot_3Value;
        protected BitmapTextNode _jackpot_4Value;
        /// <summary>
        /// Declared in pairs per tile, reward label first and dimmed label second, which is the
        /// order used at the end of InitializeComponents. The 25 pairs make 50 labels. These are
        /// the deepest nodes here, four lookups below the root: prizes, then tile, then reward or
        /// dimmed_reward, then value.
        /// </summary>
        protected BitmapTextNode _prize_0rewardvalue;
        protected BitmapTextNode _prize_0dimmed_rewardvalue;
        protected BitmapTextNode _prize_1rewardvalue;
        protected BitmapTextNode _prize_1dimmed_rewardvalue;
        protected BitmapTextNode _prize_2rewardvalue;
        protected BitmapTextNode _prize_2dimmed_rewardvalue;
        protected BitmapTextNode _prize_3rewardvalue;
        protected BitmapTextNode _prize_3dimmed_rewardvalue;
        protected BitmapTextNode _prize_4rewardvalue;
        protected BitmapTextNode _prize_4dimmed_rewardvalue;
        protected BitmapTextNode _prize_5rewardvalue;
        protected BitmapTextNode _prize_5dimmed_rewardvalue;
        protected BitmapTextNode _prize_6rewardvalue;
        protected BitmapTextNode _prize_6dimmed_rewardvalue;
        protected BitmapTextNode _prize_7rewardvalue;
        protected BitmapTextNode _prize_7dimmed_rewardvalue;
        protected BitmapTextNode _prize_8rewardvalue;
        protected BitmapTextNode _prize_8dimmed_rewardvalue;
        protected BitmapTextNode _prize_9rewardvalue;
        protected BitmapTextNode _prize_9dimmed_rewardvalue;
        protected BitmapTextNode _prize_10rewardvalue;
        protected BitmapTextNode _prize_10dimmed_rewardvalue;
        protected BitmapTextNode _prize_11rewardvalue;
        protected BitmapTextNode _prize_11dimmed_rewardvalue;
        protected BitmapTextNode _prize_12rewardvalue;
        protected BitmapTextNode _prize_12dimmed_rewardvalue;
        protected BitmapTextNode _prize_13rewardvalue;
        protected BitmapTextNode _prize_13dimmed_rewardvalue;
        protected BitmapTextNode _prize_14rewardvalue;
        protected BitmapTextNode _prize_14dimmed_rewardvalue;
        protected BitmapTextNode _prize_15rewardvalue;
        protected BitmapTextNode _prize_15dimmed_rewardvalue;
        protected BitmapTextNode _prize_16rewardvalue;
        protected BitmapTextNode _prize_16dimmed_rewardvalue;
        protected BitmapTextNode _prize_17rewardvalue;
        protected BitmapTextNode _prize_17dimmed_rewardvalue;
        protected BitmapTextNode _prize_18rewardvalue;
        protected BitmapTextNode _prize_18dimmed_rewardvalue;
        protected BitmapTextNode _prize_19rewardvalue;
        protected BitmapTextNode _prize_19dimmed_rewardvalue;
        protected BitmapTextNode _prize_20rewardvalue;
        protected BitmapTextNode _prize_20dimmed_rewardvalue;
        protected BitmapTextNode _prize_21rewardvalue;
        protected BitmapTextNode _prize_21dimmed_rewardvalue;
        protected BitmapTextNode _prize_22rewardvalue;
        protected BitmapTextNode _prize_22dimmed_rewardvalue;
        protected BitmapTextNode _prize_23rewardvalue;
        protected BitmapTextNode _prize_23dimmed_rewardvalue;
        protected BitmapTextNode _prize_24rewardvalue;
        protected BitmapTextNode _prize_24dimmed_rewardvalue;
#pragma warning restore 0108, 0114

        /// <summary>
        /// The body is empty. The root node goes to PopupV3Layout, and no field is set here. Any
        /// field read before InitializeComponents has run holds null.
        /// </summary>
        public Bonus281ScreenUiControl(ContainerNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// Fills every field declared above with one FindById call each, 279 in all, and then calls
        /// the base version. Each call names the node type it expects, so a node whose type is
        /// changed in the scene has to match the type argument used here. The order of the
        /// statements follows parent before child: a lookup may only use a parent field that an
        /// earlier statement has already set.
        /// </summary>
        protected override void InitializeComponents()
        {
            // Top-level lookups come first because each later group is searched inside one of
            // these containers. A group cannot be moved above the line that finds its parent,
            // since its parent field would still be unassigned.
            _prizes = _sceneObject.FindById<ContainerNode>("prizes");
            // The prize sound and the background sound are looked up as plain control nodes from
            // the scene root, not from the prize container.
            _prizes_sound = _sceneObject.FindById<ControlNode>("prizes_sound");
            // Searched from the root under a capitalised id while the field name starts in
            // lowercase. Only the id string decides which node is found.
            _characterPositionsPlaceholders = _sceneObject.FindById<ContainerNode>("CharacterPositionsPlaceholders");
            // The win text is looked up as a bitmap text node, unlike most of the other nodes
            // here, which are found as general control nodes. Changing its node type in the scene
            // requires changing the type argument here.
            _win_text = _sceneObject.FindById<BitmapTextNode>("win_text");
            // The lowercase id items. This control becomes the parent for all 16 button lookups
            // further down.
            _items = _sceneObject.FindById<ControlNode>("items");
            // The five jackpot entries are searched under this panel, so it has to be set before
            // the jackpot block.
            _jackpot_panel = _sceneObject.FindById<ContainerNode>("jackpot_panel");
            // The Character node comes from the root, not from a position or a placeholder.
            // Nothing is searched beneath it.
            _character = _sceneObject.FindById<ControlNode>("Character");
            // Searched from the root, so it does not depend on _jackpot_panel having been found
            // first.
            _jackpotsWinAnim = _sceneObject.FindById<ControlNode>("JackpotsWinAnim");
            // Must come before its 14 direct child lookups and before the ten fly holders that are
            // reached through one of them.
            _progress_bar = _sceneObject.FindById<ContainerNode>("progress_bar");
            // A root-level lookup that is independent of the placeholder containers found later.
            _flyParticles = _sceneObject.FindById<ControlNode>("FlyParticles");
            // Must come before the pages lookup further down, which searches inside this node.
            _tooltip = _sceneObject.FindById<ControlNode>("Tooltip");
            // The last lookup through _sceneObject. Every statement after this one searches inside
            // a field that has already been set.
            _backgroundSound = _sceneObject.FindById<ControlNode>("BackgroundSound");

            // There are 25 prize tiles, numbered 0 to 24. The ids in the scene must match these
            // strings exactly. Renaming a tile in the scene means changing the string here, and
            // the field name with it.
            _prize_0 = _prizes.FindById<ControlNode>("prize_0");
            // Each tile lookup depends only on _prizes, so the order among the 25 tiles does not
            // matter, as long as all of them come before the reward blocks.
            _prize_1 = _prizes.FindById<ControlNode>("prize_1");
            _prize_2 = _prizes.FindById<ControlNode>("prize_2");
            _prize_3 = _prizes.FindById<ControlNode>("prize_3");
            _prize_4 = _prizes.FindById<ControlNode>("prize_4");
            _prize_5 = _prizes.FindById<ControlNode>("prize_5");
            _prize_6 = _prizes.FindById<ControlNode>("prize_6");
            _prize_7 = _prizes.FindById<ControlNode>("prize_7");
            _prize_8 = _prizes.FindById<ControlNode>("prize_8");
            _prize_9 = _prizes.FindById<ControlNode>("prize_9");
            _prize_10 = _prizes.FindById<ControlNode>("prize_10");
            _prize_11 = _prizes.FindById<ControlNode>("prize_11");
            _prize_12 = _prizes.FindById<ControlNode>("prize_12");
            _prize_13 = _prizes.FindById<ControlNode>("prize_13");
            _prize_14 = _prizes.FindById<ControlNode>("prize_14");
            _prize_15 = _prizes.FindById<ControlNode>("prize_15");
            _prize_16 = _prizes.FindById<ControlNode>("prize_16");
            _prize_17 = _prizes.FindById<ControlNode>("prize_17");
            _prize_18 = _prizes.FindById<ControlNode>("prize_18");
            _prize_19 = _prizes.FindById<ControlNode>("prize_19");
            _prize_20 = _prizes.FindById<ControlNode>("prize_20");
            _prize_21 = _prizes.FindById<ControlNode>("prize_21");
            _prize_22 = _prizes.FindById<ControlNode>("prize_22");
            _prize_23 = _prizes.FindById<ControlNode>("prize_23");
            // prize_24 is the last tile. The tile count, 25, has to agree with the reward,
            // dimmed_reward and value blocks below, each of which has one statement per tile.
            _prize_24 = _prizes.FindById<ControlNode>("prize_24");

            // There are 25 character positions, numbered 0 to 24, the same count as the prize
            // tiles. They are found as ContainerNode, so the scene node must match that type for
            // the generic lookup.
            _position_0 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_0");
            // As with the tiles, each position lookup depends only on its parent container, so the
            // 25 can be reordered among themselves.
            _position_1 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_1");
            _position_2 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_2");
            _position_3 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_3");
            _position_4 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_4");
            _position_5 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_5");
            _position_6 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_6");
            _position_7 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_7");
            _position_8 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_8");
            _position_9 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_9");
            _position_10 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_10");
            _position_11 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_11");
            _position_12 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_12");
            _position_13 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_13");
            _position_14 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_14");
            _position_15 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_15");
            _position_16 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_16");
            _position_17 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_17");
            _position_18 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_18");
            _position_19 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_19");
            _position_20 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_20");
            _position_21 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_21");
            _position_22 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_22");
            _position_23 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_23");
            // position_24 closes the run of 25 positions. The CharacterPlaceHolder block and the
            // FlyParticlesPlaceHolder block each repeat this 0 to 24 run.
            _position_24 = _characterPositionsPlaceholders.FindById<ContainerNode>("position_24");


            // There are only 16 pick buttons, numbered 0 to 15, not 25 like the tiles and
            // positions. Their count is separate, and the numbers are not shared with the prize or
            // position indexes. The button type is needed for these fields.
            _item_0 = _items.FindById<ButtonNode>("item_0");
            // Each button lookup needs only _items to be set.
            _item_1 = _items.FindById<ButtonNode>("item_1");
            _item_2 = _items.FindById<ButtonNode>("item_2");
            _item_3 = _items.FindById<ButtonNode>("item_3");
            _item_4 = _items.FindById<ButtonNode>("item_4");
            _item_5 = _items.FindById<ButtonNode>("item_5");
            _item_6 = _items.FindById<ButtonNode>("item_6");
            _item_7 = _items.FindById<ButtonNode>("item_7");
            _item_8 = _items.FindById<ButtonNode>("item_8");
            _item_9 = _items.FindById<ButtonNode>("item_9");
            _item_10 = _items.FindById<ButtonNode>("item_10");
            _item_11 = _items.FindById<ButtonNode>("item_11");
            _item_12 = _items.FindById<ButtonNode>("item_12");
            _item_13 = _items.FindById<ButtonNode>("item_13");
            _item_14 = _items.FindById<ButtonNode>("item_14");
            // item_15 is the last button. The arrow block later has exactly one statement per
            // button, from item_0 to item_15.
            _item_15 = _items.FindById<ButtonNode>("item_15");

            // There are five jackpot entries, numbered 0 to 4, all inside the jackpot panel. Each
            // one's "Value" text is found further down, once these entries are assigned.
            _jackpot_0 = _jackpot_panel.FindById<ControlNode>("jackpot_0");
            // The jackpot lookups need only _jackpot_panel.
            _jackpot_1 = _jackpot_panel.FindById<ControlNode>("jackpot_1");
            _jackpot_2 = _jackpot_panel.FindById<ControlNode>("jackpot_2");
            _jackpot_3 = _jackpot_panel.FindById<ControlNode>("jackpot_3");
            // jackpot_4 is the last entry. The Value label block later reads these five fields, so
            // they must be set first.
            _jackpot_4 = _jackpot_panel.FindById<ControlNode>("jackpot_4");

            // There are nine progress steps, numbered 0 to 8. The separate top jackpot node below
            // is not one of the steps.
            _progress_0 = _progress_bar.FindById<ControlNode>("progress_0");
            // Step lookups need only _progress_bar, and no later statement reads these nine
            // fields.
            _progress_1 = _progress_bar.FindById<ControlNode>("progress_1");
            _progress_2 = _progress_bar.FindById<ControlNode>("progress_2");
            _progress_3 = _progress_bar.FindById<ControlNode>("progress_3");
            _progress_4 = _progress_bar.FindById<ControlNode>("progress_4");
            _progress_5 = _progress_bar.FindById<ControlNode>("progress_5");
            _progress_6 = _progress_bar.FindById<ControlNode>("progress_6");
            _progress_7 = _progress_bar.FindById<ControlNode>("progress_7");
            // progress_8 is the last step. There is no progress_9, although a tenth fly holder,
            // index 9, exists.
            _progress_8 = _progress_bar.FindById<ControlNode>("progress_8");
            // The progress bar container also holds nodes that are not steps: the top jackpot, the
            // progress animation, the total win animation, the bar controller and the fly holder
            // container. They are all found here, so the progress bar must be in place before any
            // of them.
            _top_jackpot = _progress_bar.FindById<ControlNode>("top_jackpot");
            // From here on the ids are capitalised, unlike the lowercase progress_N and
            // top_jackpot. Each spelling has to match the scene exactly.
            _progressAnimation = _progress_bar.FindById<ControlNode>("ProgressAnimation");
            _totalWinAnim = _progress_bar.FindById<ControlNode>("TotalWinAnim");
            // A plain control with nothing searched under it.
            _progressBarController = _progress_bar.FindById<ControlNode>("ProgressBarController");
            // Typed ContainerNode because it becomes the parent for the block just below.
            _progressBarFlyHolders = _progress_bar.FindById<ContainerNode>("ProgressBarFlyHolders");
            // The tooltip pages are searched under the tooltip node, not the scene root. This line
            // sits among the progress bar lookups, but it only depends on the tooltip line earlier
            // in the method.
            _pages = _tooltip.FindById<ControlNode>("pages");

            // The ten fly holders are searched inside the holder container found two lines up,
            // which in turn is found inside the progress bar. That gives a three-step chain:
            // scene, then progress bar, then holder container, then each holder.
            _progressBarFlyHolder_0 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_0");
            // The remaining holders repeat the pattern, with the suffix running from 0 to 9.
            _progressBarFlyHolder_1 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_1");
            _progressBarFlyHolder_2 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_2");
            _progressBarFlyHolder_3 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_3");
            _progressBarFlyHolder_4 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_4");
            _progressBarFlyHolder_5 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_5");
            _progressBarFlyHolder_6 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_6");
            _progressBarFlyHolder_7 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_7");
            _progressBarFlyHolder_8 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_8");
            // ProgressBarFlyHolder_9 is the last. After it, no lookups go through the progress bar
            // subtree.
            _progressBarFlyHolder_9 = _progressBarFlyHolders.FindById<ContainerNode>("ProgressBarFlyHolder_9");
            // Every prize tile has children with the same ids, "reward" and "dimmed_reward".
            // Searching each tile by itself keeps these repeated ids from colliding, so each field
            // gets the node of its own tile. These lines rely on all 25 tiles already being found
            // above.
            _prize_0reward = _prize_0.FindById<ControlNode>("reward");
            // Each reward lookup reads only its own tile field.
            _prize_1reward = _prize_1.FindById<ControlNode>("reward");
            _prize_2reward = _prize_2.FindById<ControlNode>("reward");
            _prize_3reward = _prize_3.FindById<ControlNode>("reward");
            _prize_4reward = _prize_4.FindById<ControlNode>("reward");
            _prize_5reward = _prize_5.FindById<ControlNode>("reward");
            _prize_6reward = _prize_6.FindById<ControlNode>("reward");
            _prize_7reward = _prize_7.FindById<ControlNode>("reward");
            _prize_8reward = _prize_8.FindById<ControlNode>("reward");
            _prize_9reward = _prize_9.FindById<ControlNode>("reward");
            _prize_10reward = _prize_10.FindById<ControlNode>("reward");
            _prize_11reward = _prize_11.FindById<ControlNode>("reward");
            _prize_12reward = _prize_12.FindById<ControlNode>("reward");
            _prize_13reward = _prize_13.FindById<ControlNode>("reward");
            _prize_14reward = _prize_14.FindById<ControlNode>("reward");
            _prize_15reward = _prize_15.FindById<ControlNode>("reward");
            _prize_16reward = _prize_16.FindById<ControlNode>("reward");
            _prize_17reward = _prize_17.FindById<ControlNode>("reward");
            _prize_18reward = _prize_18.FindById<ControlNode>("reward");
            _prize_19reward = _prize_19.FindById<ControlNode>("reward");
            _prize_20reward = _prize_20.FindById<ControlNode>("reward");
            _prize_21reward = _prize_21.FindById<ControlNode>("reward");
            _prize_22reward = _prize_22.FindById<ControlNode>("reward");
            _prize_23reward = _prize_23.FindById<ControlNode>("reward");
            // The reward block ends at tile 24. The dimmed_reward block that follows uses the same
            // 25 parents in the same order.
            _prize_24reward = _prize_24.FindById<ControlNode>("reward");
            // Same 25 parents as the reward block but a different id. The resulting fields end in
            // dimmed_reward.
            _prize_0dimmed_reward = _prize_0.FindById<ControlNode>("dimmed_reward");
            _prize_1dimmed_reward = _prize_1.FindById<ControlNode>("dimmed_reward");
            _prize_2dimmed_reward = _prize_2.FindById<ControlNode>("dimmed_reward");
            _prize_3dimmed_reward = _prize_3.FindById<ControlNode>("dimmed_reward");
            _prize_4dimmed_reward = _prize_4.FindById<ControlNode>("dimmed_reward");
            _prize_5dimmed_reward = _prize_5.FindById<ControlNode>("dimmed_reward");
            _prize_6dimmed_reward = _prize_6.FindById<ControlNode>("dimmed_reward");
            _prize_7dimmed_reward = _prize_7.FindById<ControlNode>("dimmed_reward");
            _prize_8dimmed_reward = _prize_8.FindById<ControlNode>("dimmed_reward");
            _prize_9dimmed_reward = _prize_9.FindById<ControlNode>("dimmed_reward");
            _prize_10dimmed_reward = _prize_10.FindById<ControlNode>("dimmed_reward");
            _prize_11dimmed_reward = _prize_11.FindById<ControlNode>("dimmed_reward");
            _prize_12dimmed_reward = _prize_12.FindById<ControlNode>("dimmed_reward");
            _prize_13dimmed_reward = _prize_13.FindById<ControlNode>("dimmed_reward");
            _prize_14dimmed_reward = _prize_14.FindById<ControlNode>("dimmed_reward");
            _prize_15dimmed_reward = _prize_15.FindById<ControlNode>("dimmed_reward");
            _prize_16dimmed_reward = _prize_16.FindById<ControlNode>("dimmed_reward");
            _prize_17dimmed_reward = _prize_17.FindById<ControlNode>("dimmed_reward");
            _prize_18dimmed_reward = _prize_18.FindById<ControlNode>("dimmed_reward");
            _prize_19dimmed_reward = _prize_19.FindById<ControlNode>("dimmed_reward");
            _prize_20dimmed_reward = _prize_20.FindById<ControlNode>("dimmed_reward");
            _prize_21dimmed_reward = _prize_21.FindById<ControlNode>("dimmed_reward");
            _prize_22dimmed_reward = _prize_22.FindById<ControlNode>("dimmed_reward");
            _prize_23dimmed_reward = _prize_23.FindById<ControlNode>("dimmed_reward");
            // After this statement both children of every tile are set, which the value label
            // block at the end depends on.
            _prize_24dimmed_reward = _prize_24.FindById<ControlNode>("dimmed_reward");
            // Each position has its own "CharacterPlaceHolder" and "FlyParticlesPlaceHolder" child
            // with the same id, so the search is scoped to that position. The position containers
            // must therefore be found first, which the block above does.
            _position_0CharacterPlaceHolder = _position_0.FindById<ContainerNode>("CharacterPlaceHolder");
            // Each placeholder lookup reads only its own position field.
            _position_1CharacterPlaceHolder = _position_1.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_2CharacterPlaceHolder = _position_2.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_3CharacterPlaceHolder = _position_3.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_4CharacterPlaceHolder = _position_4.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_5CharacterPlaceHolder = _position_5.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_6CharacterPlaceHolder = _position_6.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_7CharacterPlaceHolder = _position_7.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_8CharacterPlaceHolder = _position_8.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_9CharacterPlaceHolder = _position_9.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_10CharacterPlaceHolder = _position_10.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_11CharacterPlaceHolder = _position_11.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_12CharacterPlaceHolder = _position_12.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_13CharacterPlaceHolder = _position_13.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_14CharacterPlaceHolder = _position_14.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_15CharacterPlaceHolder = _position_15.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_16CharacterPlaceHolder = _position_16.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_17CharacterPlaceHolder = _position_17.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_18CharacterPlaceHolder = _position_18.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_19CharacterPlaceHolder = _position_19.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_20CharacterPlaceHolder = _position_20.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_21CharacterPlaceHolder = _position_21.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_22CharacterPlaceHolder = _position_22.FindById<ContainerNode>("CharacterPlaceHolder");
            _position_23CharacterPlaceHolder = _position_23.FindById<ContainerNode>("CharacterPlaceHolder");
            // CharacterPlaceHolder for position 24 ends the first pass over the positions.
            _position_24CharacterPlaceHolder = _position_24.FindById<ContainerNode>("CharacterPlaceHolder");
            // A second pass over the same 25 positions, this time for FlyParticlesPlaceHolder. It
            // depends only on the position fields, not on the CharacterPlaceHolder pass before it.
            _position_0FlyParticlesPlaceHolder = _position_0.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_1FlyParticlesPlaceHolder = _position_1.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_2FlyParticlesPlaceHolder = _position_2.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_3FlyParticlesPlaceHolder = _position_3.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_4FlyParticlesPlaceHolder = _position_4.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_5FlyParticlesPlaceHolder = _position_5.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_6FlyParticlesPlaceHolder = _position_6.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_7FlyParticlesPlaceHolder = _position_7.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_8FlyParticlesPlaceHolder = _position_8.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_9FlyParticlesPlaceHolder = _position_9.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_10FlyParticlesPlaceHolder = _position_10.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_11FlyParticlesPlaceHolder = _position_11.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_12FlyParticlesPlaceHolder = _position_12.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_13FlyParticlesPlaceHolder = _position_13.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_14FlyParticlesPlaceHolder = _position_14.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_15FlyParticlesPlaceHolder = _position_15.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_16FlyParticlesPlaceHolder = _position_16.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_17FlyParticlesPlaceHolder = _position_17.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_18FlyParticlesPlaceHolder = _position_18.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_19FlyParticlesPlaceHolder = _position_19.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_20FlyParticlesPlaceHolder = _position_20.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_21FlyParticlesPlaceHolder = _position_21.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_22FlyParticlesPlaceHolder = _position_22.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            _position_23FlyParticlesPlaceHolder = _position_23.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            // The last placeholder lookup. Together the two passes set 50 fields.
            _position_24FlyParticlesPlaceHolder = _position_24.FindById<ContainerNode>("FlyParticlesPlaceHolder");
            // Each pick button has a child with id "arrow", searched within that button so the
            // repeated id resolves to the right one. There is one arrow for each of the 16
            // buttons.
            _item_0arrow = _item_0.FindById<ControlNode>("arrow");
            // Each arrow lookup reads only its own button field.
            _item_1arrow = _item_1.FindById<ControlNode>("arrow");
            _item_2arrow = _item_2.FindById<ControlNode>("arrow");
            _item_3arrow = _item_3.FindById<ControlNode>("arrow");
            _item_4arrow = _item_4.FindById<ControlNode>("arrow");
            _item_5arrow = _item_5.FindById<ControlNode>("arrow");
            _item_6arrow = _item_6.FindById<ControlNode>("arrow");
            _item_7arrow = _item_7.FindById<ControlNode>("arrow");
            _item_8arrow = _item_8.FindById<ControlNode>("arrow");
            _item_9arrow = _item_9.FindById<ControlNode>("arrow");
            _item_10arrow = _item_10.FindById<ControlNode>("arrow");
            _item_11arrow = _item_11.FindById<ControlNode>("arrow");
            _item_12arrow = _item_12.FindById<ControlNode>("arrow");
            _item_13arrow = _item_13.FindById<ControlNode>("arrow");
            _item_14arrow = _item_14.FindById<ControlNode>("arrow");
            // The arrow of item_15 is the last of the 16.
            _item_15arrow = _item_15.FindById<ControlNode>("arrow");
            // The jackpot text node uses the capitalised id "Value", while the prize labels use
            // "value" in lowercase. Id strings are compared as written, so the two spellings are
            // not interchangeable.
            _jackpot_0Value = _jackpot_0.FindById<BitmapTextNode>("Value");
            // Each label lookup reads only its own jackpot entry.
            _jackpot_1Value = _jackpot_1.FindById<BitmapTextNode>("Value");
            _jackpot_2Value = _jackpot_2.FindById<BitmapTextNode>("Value");
            _jackpot_3Value = _jackpot_3.FindById<BitmapTextNode>("Value");
            // The Value label of jackpot_4 completes the five jackpot labels.
            _jackpot_4Value = _jackpot_4.FindById<BitmapTextNode>("Value");
            // The reward label and the dimmed reward label both use the id "value". Each is told
            // apart only by the parent it is searched under, so every lookup must start from its
            // own reward or dimmed_reward node and never from the tile or the scene root.
            _prize_0rewardvalue = _prize_0reward.FindById<BitmapTextNode>("value");
            // The dimmed label for tile 0 comes right after its reward label. The pairs interleave
            // per tile here, unlike the separate reward and dimmed_reward blocks above.
            _prize_0dimmed_rewardvalue = _prize_0dimmed_reward.FindById<BitmapTextNode>("value");
            // Tile 1 repeats the pattern, and so does each tile up to 24.
            _prize_1rewardvalue = _prize_1reward.FindById<BitmapTextNode>("value");
            _prize_1dimmed_rewardvalue = _prize_1dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_2rewardvalue = _prize_2reward.FindById<BitmapTextNode>("value");
            _prize_2dimmed_rewardvalue = _prize_2dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_3rewardvalue = _prize_3reward.FindById<BitmapTextNode>("value");
            _prize_3dimmed_rewardvalue = _prize_3dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_4rewardvalue = _prize_4reward.FindById<BitmapTextNode>("value");
            _prize_4dimmed_rewardvalue = _prize_4dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_5rewardvalue = _prize_5reward.FindById<BitmapTextNode>("value");
            _prize_5dimmed_rewardvalue = _prize_5dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_6rewardvalue = _prize_6reward.FindById<BitmapTextNode>("value");
            _prize_6dimmed_rewardvalue = _prize_6dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_7rewardvalue = _prize_7reward.FindById<BitmapTextNode>("value");
            _prize_7dimmed_rewardvalue = _prize_7dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_8rewardvalue = _prize_8reward.FindById<BitmapTextNode>("value");
            _prize_8dimmed_rewardvalue = _prize_8dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_9rewardvalue = _prize_9reward.FindById<BitmapTextNode>("value");
            _prize_9dimmed_rewardvalue = _prize_9dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_10rewardvalue = _prize_10reward.FindById<BitmapTextNode>("value");
            _prize_10dimmed_rewardvalue = _prize_10dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_11rewardvalue = _prize_11reward.FindById<BitmapTextNode>("value");
            _prize_11dimmed_rewardvalue = _prize_11dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_12rewardvalue = _prize_12reward.FindById<BitmapTextNode>("value");
            _prize_12dimmed_rewardvalue = _prize_12dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_13rewardvalue = _prize_13reward.FindById<BitmapTextNode>("value");
            _prize_13dimmed_rewardvalue = _prize_13dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_14rewardvalue = _prize_14reward.FindById<BitmapTextNode>("value");
            _prize_14dimmed_rewardvalue = _prize_14dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_15rewardvalue = _prize_15reward.FindById<BitmapTextNode>("value");
            _prize_15dimmed_rewardvalue = _prize_15dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_16rewardvalue = _prize_16reward.FindById<BitmapTextNode>("value");
            _prize_16dimmed_rewardvalue = _prize_16dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_17rewardvalue = _prize_17reward.FindById<BitmapTextNode>("value");
            _prize_17dimmed_rewardvalue = _prize_17dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_18rewardvalue = _prize_18reward.FindById<BitmapTextNode>("value");
            _prize_18dimmed_rewardvalue = _prize_18dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_19rewardvalue = _prize_19reward.FindById<BitmapTextNode>("value");
            _prize_19dimmed_rewardvalue = _prize_19dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_20rewardvalue = _prize_20reward.FindById<BitmapTextNode>("value");
            _prize_20dimmed_rewardvalue = _prize_20dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_21rewardvalue = _prize_21reward.FindById<BitmapTextNode>("value");
            _prize_21dimmed_rewardvalue = _prize_21dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_22rewardvalue = _prize_22reward.FindById<BitmapTextNode>("value");
            _prize_22dimmed_rewardvalue = _prize_22dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_23rewardvalue = _prize_23reward.FindById<BitmapTextNode>("value");
            _prize_23dimmed_rewardvalue = _prize_23dimmed_reward.FindById<BitmapTextNode>("value");
            _prize_24rewardvalue = _prize_24reward.FindById<BitmapTextNode>("value");
            // The final lookup reads _prize_24dimmed_reward, which was set in the dimmed_reward
            // block. This label block can therefore run only after both the tile block and the
            // reward blocks.
            _prize_24dimmed_rewardvalue = _prize_24dimmed_reward.FindById<BitmapTextNode>("value");

            // The base call comes only after every field is assigned, so whatever runs from the
            // base initialization already sees each node reference filled in. Moving it to the top
            // would run that code before any of these lookups.
            base.InitializeComponents();
        }
    }
}
