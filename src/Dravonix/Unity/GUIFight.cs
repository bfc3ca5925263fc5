using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Dravonix.UI;
using UnityEngine;

namespace Dravonix.Unity
{
    /// <summary>
    /// The fight screen's board, monsters, player, cards and messages, on the fight screen's
    /// root. The player's input and a replay's actions both come in as MoveCell, CastSkill,
    /// SelectMonster and Revive; each goes to the fight server, and the board stays locked for
    /// the action's time.
    /// </summary>
    public class GUIFight : MonoBehaviour
    {
        private const float ReplayStartTime = 0.5f;
        // The blow that wins the dungeon slows time down to this scale, in this real time.
        private const string WinTimeScale = "fightwin";
        private const float WinSlowScale = 0.3f;
        private const float WinSlowTime = 0.5f;
        private const float EffectTime = 0.6f;
        private const int InfoLines = 4;

        public GUIBoardInputMan inputMan;
        public GUIBoard uiBoard;
        public GUIMonsterHudList uiMonsterHudList;
        public GUIBoardMask uiBoardMask;
        public FightOpMan fightOpMan;
        public Camera ui3DCamera;
        public Camera ui2DCamera;
        public Transform uiFightPanel;
        public Transform cardList;
        public GUIFightCardList uiCardList;
        public GUIAttackStore uiAttackStore;
        public UILabel uiPlayerHpBar;
        public GUIDungeonSceneMan dungeonSceneMan = new GUIDungeonSceneMan();
        public GUIDungeonContainer uiDungeonContainer = new GUIDungeonContainer();
        public GUICardStatusPanel uiCardStatusPanel;
        public GUIFightAudio uiAudioPlayer = new GUIFightAudio();

        private UILabel info;
        private UILabel stars;
        private GameObject effects;
        private FightElementLocator locator;
        private readonly List<string> infoLines = new List<string>();
        private readonly List<Co.Breaker> routines = new List<Co.Breaker>();
        private FightGame game;
        // The card whose skill waits for the cell it is cast on, -1 for none.
        private int selectingCard = -1;
        private Vector2 touchStart;

        /// <summary>
        /// Makes the screen's objects: the board of cells at (0, 0), where screen and board
        /// points are one, with the monsters above it and the cards below. As under a UI root,
        /// a world unit is a hundred of the screen's points.
        /// </summary>
        public void Build()
        {
            uiFightPanel = transform;
            transform.localScale = new Vector3(0.01f, 0.01f, 1);
            ui2DCamera = UiWidgets.Add(gameObject, "Camera2D").AddComponent<Camera>();
            ui3DCamera = UiWidgets.Add(gameObject, "Camera3D").AddComponent<Camera>();
            uiDungeonContainer.cameraDungeon = UiWidgets.Add(gameObject, "CameraDungeon").AddComponent<Camera>();
            ui2DCamera.orthographicSize = ui3DCamera.orthographicSize = uiDungeonContainer.cameraDungeon.orthographicSize = Screen.height / 200f;
            GameObject board = UiWidgets.Add(gameObject, "Board");
            uiBoard = board.AddComponent<GUIBoard>();
            uiBoard.Build();
            inputMan = board.AddComponent<GUIBoardInputMan>();
            inputMan.uiCamera = ui2DCamera;
            inputMan.TouchBeginned += touch => touchStart = touch.localPosition;
            inputMan.TouchEnded += OnCellTap;
            uiBoardMask = UiWidgets.Add(gameObject, "Mask").AddComponent<GUIBoardMask>();
            uiBoardMask.Build(OnReviveClick, OnLoseClick);
            uiMonsterHudList = Place(UiWidgets.Add(gameObject, "Monsters"), 0, 700).AddComponent<GUIMonsterHudList>();
            dungeonSceneMan.currentScene = new GUIDungeonScene(uiMonsterHudList);
            uiPlayerHpBar = UiWidgets.Label(Place(UiWidgets.Add(gameObject, "PlayerPanel"), 0, 650), "Player", "");
            cardList = Place(UiWidgets.Add(gameObject, "Cards"), 0, -100).transform;
            uiCardList = cardList.gameObject.AddComponent<GUIFightCardList>();
            uiAttackStore = Place(UiWidgets.Add(gameObject, "Store"), 0, -200).AddComponent<GUIAttackStore>();
            uiCardStatusPanel = UiWidgets.Add(gameObject, "CardStatus").AddComponent<GUICardStatusPanel>();
            uiCardStatusPanel.trigger = UiWidgets.Label(uiCardStatusPanel.gameObject, "TeamInfo", Locale.L("fight.teaminfo"));
            uiCardStatusPanel.trigger.gameObject.OnClick(() => cardList.gameObject.SetActive(!cardList.gameObject.activeSelf));
            info = UiWidgets.Label(gameObject, "Info", "");
            stars = UiWidgets.Label(gameObject, "Stars", "");
            effects = UiWidgets.Add(gameObject, "Effects");
            locator = new FightElementLocator(this);
        }

        private static GameObject Place(GameObject go, float x, float y)
        {
            go.transform.localPosition = new Vector3(x, y, 0);
            return go;
        }

        /// <summary>
        /// Shows the fight that the server has begun or taken up, ready for input.
        /// </summary>
        public void BeginFight()
        {
            StopRoutines();
            if (fightOpMan != null)
            {
                fightOpMan.Clear();
            }
            fightOpMan = new FightOpMan();
            fightOpMan.Init(this);
            inputMan.EnableIdleEvent();
            game = Bean<FightServer>.Instance.Game;
            game.Coordinator.OnFloatInfo += ShowInfo;
            game.SkillMan.OnCastSkill += OnCastSkill;
            game.SkillMan.OnPlayVisualEffect += OnPlayVisualEffect;
            game.StarMan.OnGotMoney += OnGotMoney;
            infoLines.Clear();
            info.text = "";
            uiAttackStore.Begin(game.StarMan.statistics);
            Refresh();
            ScheduleNow(Opening(), "Opening");
        }

        /// <summary>
        /// In the player's own fight: the first battle's conversation, unless the fight is taken
        /// up after its start, then the tutorial of entering the dungeon.
        /// </summary>
        private IEnumerator Opening()
        {
            if (Bean<FightServer>.Instance.GetFight().log.actions.Count == 0)
            {
                yield return Talk();
            }
            if (Bean<FightServer>.Instance.IsInNormalFight())
            {
                yield return Bean<TutorialMan>.Instance.TriggerEnterDungeon(game.DungeonMan.dungeon.dungeonId);
            }
        }

        private IEnumerator Talk()
        {
            if (Bean<FightServer>.Instance.Game == game && Bean<FightServer>.Instance.IsInNormalFight())
            {
                yield return Bean<TutorialMan>.Instance.TriggerDungeonConversation(ConfFightConversation.FightConversationTrigger.FIGHT_CONVERSATION_TRIGGER_BATTLE_BEGIN,
                    game.DungeonMan.dungeon.dungeonId, game.DungeonMan.state.battle.id);
            }
        }

        /// <summary>
        /// The log's actions play from the step on, after a moment.
        /// </summary>
        public void StartReplay(DataFightLog log, int step)
        {
            fightOpMan.StartReplay(log, step);
            ScheduleNow(Hold(new WaitForSeconds(ReplayStartTime)), "ReplayStart");
        }

        public Result MoveCell(DataCellPos pos1, DataCellPos pos2)
        {
            return Do(new DataFightLogActionMoveCell { row1 = pos1.Row, col1 = pos1.Col, row2 = pos2.Row, col2 = pos2.Col });
        }

        public Result CastSkill(int cardIndex, DataCellPos pos)
        {
            return Do(new DataFightLogActionCastSkill { cardIndex = cardIndex, skillPos = pos });
        }

        public Result Revive()
        {
            return Do(new DataFightLogActionRevive());
        }

        /// <summary>
        /// Selects the monster that attacks go to; -1 selects none.
        /// </summary>
        public Result SelectMonster(int index)
        {
            return Do(new DataFightLogActionSelectTarget { targetPos = index });
        }

        public Result TutorialExplodeBombs()
        {
            return Do(new DataFightLogActionExplodeBombs());
        }

        public Result TutorialKillMonsters()
        {
            return Do(new DataFightLogActionKillMonsters());
        }

        /// <summary>
        /// Runs the routine now, until it ends or the screen goes; the name is for the log.
        /// </summary>
        public void ScheduleNow(IEnumerator routine, string name)
        {
            LogMan.Verbose("GUIFight: {0}", name);
            Co.Breaker breaker;
            Co.Start(routine, out breaker);
            routines.Add(breaker);
            routines.RemoveAll(b => b.isBroken);
        }

        private Result Do(DataFightLogItem action)
        {
            // The screen drives only the fight it shows.
            FightServer server = Bean<FightServer>.Instance;
            Result result = server.Game == game ? server.CheckAction(action) : Result.ActionFail_FightOver;
            if (result != Result.Success)
            {
                LogMan.Log("GUIFight: {0} not done: {1}", action.kind, result);
                return result;
            }
            int battleId = game.DungeonMan.state.battle.id;
            server.DoAction(action);
            Refresh();
            uiBoard.Animate(game.BoardMan.falls, action as DataFightLogActionMoveCell);
            ScheduleNow(AfterAction(battleId), "AfterAction");
            return result;
        }

        /// <summary>
        /// Holds the board while its cells move, plays a new battle's conversation and the buff's
        /// tutorial; then a won fight of the player's own slows down and goes on to its result.
        /// </summary>
        private IEnumerator AfterAction(int battleId)
        {
            yield return Hold(uiBoard.WaitCellMove());
            if (game.DungeonMan.state.battle.id != battleId)
            {
                yield return Talk();
            }
            if (Bean<FightServer>.Instance.Game == game)
            {
                yield return Bean<TutorialMan>.Instance.TriggerBuffCast();
            }
            FightServer server = Bean<FightServer>.Instance;
            GameFight state = Bean<GameMan>.Instance.GetState<GameFight>();
            if (server.Game == game && server.IsInNormalFight() && game.DungeonMan.state.progress == DataDungeonState.State.Won && state != null)
            {
                fightOpMan.Lock(FightOpMan.LockReason.DungeonWin);
                yield return Bean<TimeScaleMan>.Instance.Scale(WinTimeScale, WinSlowScale, WinSlowTime);
                Bean<TimeScaleMan>.Instance.RemoveController(WinTimeScale);
                state.Win();
            }
        }

        /// <summary>
        /// Locks the board until the wait is over; it stays locked if the fight shown has ended
        /// meanwhile.
        /// </summary>
        private IEnumerator Hold(object wait)
        {
            fightOpMan.Lock(FightOpMan.LockReason.Action);
            yield return wait;
            if (Bean<FightServer>.Instance.Game == game)
            {
                fightOpMan.Unlock(FightOpMan.LockReason.Action);
            }
        }

        /// <summary>
        /// Shows the fight as it is now.
        /// </summary>
        public void Refresh()
        {
            FightServer server = Bean<FightServer>.Instance;
            DataFightPlayer player = game.PlayerMan.player;
            uiBoard.Refresh(game.BoardMan.board);
            uiMonsterHudList.Refresh(game.DungeonMan.state);
            uiPlayerHpBar.text = Locale.L("fight.player", player.hp, player.hpMax);
            uiCardList.Refresh(player, game.SkillMan, OnCardClick);
            uiAttackStore.Refresh();
            ConfDungeon conf = game.DungeonMan.GetDungeonConf();
            var tips = new List<string>();
            for (int star = 0; star <= conf.stars.Length; star++)
            {
                tips.Add(game.StarMan.GetStarTip(conf, star));
            }
            stars.text = Locale.L("fight.stars", string.Join("; ", tips.FindAll(t => t != null)));
            DataDungeonState.State progress = game.DungeonMan.state.progress;
            if (progress == DataDungeonState.State.Fighting)
            {
                uiBoardMask.Hide();
            }
            else
            {
                bool dead = progress == DataDungeonState.State.PlayerDead;
                uiBoardMask.Show(Locale.L(dead ? "fight.dead" : "fight.won"), dead && server.IsInNormalFight());
            }
            Bean<SceneFight>.Instance.ShowBattle(server.GetFight());
        }

        private void ShowInfo(string text)
        {
            LogMan.Log("Fight: {0}", text);
            infoLines.Add(text);
            if (infoLines.Count > InfoLines)
            {
                infoLines.RemoveAt(0);
            }
            info.text = string.Join("\n", infoLines);
        }

        // The card's attack is an animation checkpoint ("CardAttack") that tutorials wait for.
        private void OnCastSkill(int cardIndex, ConfCardSkill skill, DataCellPos pos)
        {
            ShowInfo(Locale.L("fight.info.cast", game.PlayerMan.player.GetCard(cardIndex).Conf.name, skill.name));
            Bean<SceneFight>.Instance.AnimationCheckpoint("CardAttack", uiCardList.GetCard(cardIndex).gameObject);
        }

        /// <summary>
        /// A skill's effect shows on each monster it targets, or on the player when it targets
        /// none.
        /// </summary>
        private void OnPlayVisualEffect(VisualEffect effect)
        {
            foreach (int monster in effect.monsters)
            {
                PlayEffect(Locale.L("fight.effect", effect.conf.id), locator.CalcMonsterPos(monster));
            }
            if (effect.monsters.Count() == 0)
            {
                PlayEffect(Locale.L("fight.effect", effect.conf.id), locator.CalcHpBarPos());
            }
        }

        // The money of a removed cell flies from the cell to the player.
        private void OnGotMoney(DataCellPos pos, int money)
        {
            Vector2 from = locator.GetCellPos(pos);
            GameObject go = PlayEffect(Locale.L("fight.money", money), from);
            StraightPathTweener.Begin(go, EffectTime, from, locator.CalcHpBarPos());
        }

        /// <summary>
        /// An effect: a label with its place that plays its one clip, then goes.
        /// </summary>
        private GameObject PlayEffect(string text, Vector2 pos)
        {
            UILabel label = UiWidgets.Label(effects, "Effect", Locale.L("fight.effect.at", text, pos.x, pos.y));
            label.transform.localPosition = pos;
            Animation anim = label.gameObject.AddComponent<Animation>();
            anim.AddClip(new AnimationClip { length = EffectTime }, "play");
            anim.Play("play");
            ScheduleNow(RemoveAfter(label.gameObject, AnimationUtil.GetAnimationTime(anim, "play")), "Effect");
            return label.gameObject;
        }

        private static IEnumerator RemoveAfter(GameObject go, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Destroy(go);
        }

        /// <summary>
        /// A card's click casts its skill when the fight allows it, else tells why not; a replay
        /// takes no clicks.
        /// </summary>
        private void OnCardClick(int index)
        {
            FightServer server = Bean<FightServer>.Instance;
            selectingCard = -1;
            if (!server.IsInFight() || server.IsInReplay())
            {
                return;
            }
            Result result = server.CanCastSkill(index);
            if (result != Result.Success)
            {
                ShowInfo(Locale.L("result." + result));
                return;
            }
            if (game.SkillMan.GetSkillEffectByIndex(index).NeedSelectBoard)
            {
                selectingCard = index;
                ShowInfo(Locale.L("fight.skill.select"));
                return;
            }
            fightOpMan.QueueCastSkill(index, DataCellPos.Invalid);
        }

        /// <summary>
        /// A cell tapped after a card whose skill needs a cell casts the skill on it, when the
        /// skill can take the cell; a swipe casts nothing.
        /// </summary>
        private void OnCellTap(BoardTouchEvent touch)
        {
            int row, col, card = selectingCard;
            selectingCard = -1;
            uiBoard.CalcCellIndex(touch.localPosition, out row, out col);
            bool dragged = DragMan.CalcDragDirection(touchStart, touch.localPosition) != MoveDirection.MOVE_NONE;
            if (card < 0 || dragged || !uiBoard.IsValidRow(row) || !uiBoard.IsValidCol(col) || Bean<FightServer>.Instance.Game != game)
            {
                return;
            }
            var pos = new DataCellPos(row, col);
            Result result = Bean<FightServer>.Instance.CheckAction(new DataFightLogActionCastSkill { cardIndex = card, skillPos = pos });
            if (result != Result.Success)
            {
                ShowInfo(Locale.L("result." + result));
                return;
            }
            fightOpMan.QueueCastSkill(card, pos);
        }

        /// <summary>
        /// The dead player pays for a revive (TaskBuyRevive), then fights on.
        /// </summary>
        private void OnReviveClick()
        {
            Bean<NetworkMan>.Instance.CommitWithLocalChangeAndSync<TaskBuyRevive.Result>(new TaskBuyRevive(), paid =>
            {
                DataNet net = Bean<GameData>.Instance.net;
                DataItem item;
                if (paid.costType == TaskBuyRevive.TaskBuyReviveCost.COIN)
                {
                    net.role.cash -= paid.costCount;
                }
                else if (net.items.items.TryGetValue(paid.costItemId, out item))
                {
                    item.count -= paid.costCount;
                }
                Revive();
            }, (commit, paid) => ShowInfo(Locale.L("fight.revive.fail")));
        }

        private void OnLoseClick()
        {
            GameFight state = Bean<GameMan>.Instance.GetState<GameFight>();
            if (state != null)
            {
                state.Lose();
            }
        }

        private void StopRoutines()
        {
            foreach (Co.Breaker breaker in routines)
            {
                breaker.Break();
            }
            routines.Clear();
        }

        void OnDestroy()
        {
            Bean<TimeScaleMan>.Instance.RemoveController(WinTimeScale);
            StopRoutines();
            if (fightOpMan != null)
            {
                fightOpMan.Clear();
            }
            if (game != null)
            {
                game.Coordinator.OnFloatInfo -= ShowInfo;
                game.SkillMan.OnCastSkill -= OnCastSkill;
                game.SkillMan.OnPlayVisualEffect -= OnPlayVisualEffect;
                game.StarMan.OnGotMoney -= OnGotMoney;
            }
        }
    }

    /// <summary>
    /// The board: a label of its rows, top row first, and a child Cell_ROW_COL a cell, whose
    /// centre is at (col * 100 + 50, row * 100 + 50) on the board, row 0 at the bottom.
    /// </summary>
    public class GUIBoard : MonoBehaviour
    {
        public const float CellSize = 100;
        public const float MoveTime = 0.2f;
        // World units a second squared.
        private const float Gravity = 15;

        private GUICell[,] cells;
        private UILabel label;
        private DataBoard data = new DataBoard();

        public void Build()
        {
            label = gameObject.AddComponent<UILabel>();
            cells = new GUICell[data.RowCount, data.ColCount];
            for (int row = 0; row < data.RowCount; row++)
            {
                for (int col = 0; col < data.ColCount; col++)
                {
                    GameObject go = UiWidgets.Label(gameObject, string.Format("Cell_{0}_{1}", row, col), "").gameObject;
                    go.transform.localPosition = CalcCellPos(row, col);
                    cells[row, col] = go.AddComponent<GUICell>();
                }
            }
        }

        public void Refresh(DataBoard board)
        {
            data = board;
            var lines = new List<string>();
            for (int row = board.RowCount - 1; row >= 0; row--)
            {
                var letters = new List<string>();
                for (int col = 0; col < board.ColCount; col++)
                {
                    cells[row, col].Show(board.GetCell(row, col));
                    letters.Add(GUICell.Letter(board.GetCell(row, col)));
                }
                lines.Add(string.Join(" ", letters));
            }
            label.text = string.Join("\n", lines);
        }

        public void CalcCellIndex(Vector2 pos, out int row, out int col)
        {
            row = (int)Math.Floor(pos.y / CellSize);
            col = (int)Math.Floor(pos.x / CellSize);
        }

        public Vector2 CalcCellPos(int row, int col)
        {
            return new Vector2(col * CellSize + CellSize / 2, row * CellSize + CellSize / 2);
        }

        public bool IsValidRow(int row)
        {
            return row >= 0 && row < data.RowCount;
        }

        public bool IsValidCol(int col)
        {
            return col >= 0 && col < data.ColCount;
        }

        public GUICell GetCell(int row, int col)
        {
            return IsValidRow(row) && IsValidCol(col) ? cells[row, col] : null;
        }

        public GUICell GetCell(DataCellPos pos)
        {
            return GetCell(pos.Row, pos.Col);
        }

        public DataCell GetCellData(int row, int col)
        {
            return data.GetCell(row, col);
        }

        public void PlayHintAnimationOnce(DataCellPos pos)
        {
            GUICell cell = GetCell(pos);
            if (cell != null)
            {
                cell.PlayHintAni();
            }
        }

        public void ClearHintAnimation(DataCellPos pos)
        {
            GUICell cell = GetCell(pos);
            if (cell != null)
            {
                cell.ClearHintAni();
            }
        }

        /// <summary>
        /// Shows how the board came to be: the swapped cells that stayed slide into their places,
        /// then each cell that fell drops in from as high as it fell.
        /// </summary>
        public void Animate(int[] falls, DataFightLogActionMoveCell move)
        {
            if (move != null)
            {
                DataCellPos pos1 = new DataCellPos(move.row1, move.col1), pos2 = new DataCellPos(move.row2, move.col2);
                foreach (DataCellPos[] swap in new[] { new[] { pos1, pos2 }, new[] { pos2, pos1 } })
                {
                    if (falls[swap[0].Row * data.ColCount + swap[0].Col] == 0)
                    {
                        GetCell(swap[0]).mTrans.localPosition = CalcCellPos(swap[1].Row, swap[1].Col);
                        BoardMoveAni.MoveCell(this, swap[0], swap[1], true);
                    }
                }
            }
            foreach (DataCellPos pos in data)
            {
                float distance = falls[pos.Row * data.ColCount + pos.Col] * CellSize;
                if (distance > 0)
                {
                    GetCell(pos).mTrans.localPosition = CalcCellPos(pos.Row, pos.Col) + new Vector2(0, distance);
                    DropTweener.Begin(GetCell(pos).gameObject, Gravity, distance, move != null ? MoveTime : 0);
                }
            }
        }

        /// <summary>
        /// Waits until no cell is on its way.
        /// </summary>
        public IEnumerator WaitCellMove()
        {
            for (bool moving = true; moving; )
            {
                moving = false;
                foreach (GUICell cell in cells)
                {
                    moving |= cell.IsMoving;
                }
                yield return null;
            }
        }
    }

    /// <summary>
    /// A cell's label: a letter of its kind, lower case when frozen, with a mark of its state
    /// (! bomb, + cross, $ gold, # locked, 2 and 3 for ×2 and ×3); for a while after a touch in
    /// brackets, after a hint with a star; a ~ while a tweener moves it.
    /// </summary>
    public class GUICell : MonoBehaviour
    {
        private const float MarkTime = 1.5f;

        private DataCell cell;
        private float hintUntil = -1;
        private float bubbleUntil = -1;
        private bool marked;
        private bool moved;

        public Transform mTrans
        {
            get { return transform; }
        }

        public bool IsMoving
        {
            get { return GetComponent<Tweener>() != null; }
        }

        public static string Letter(DataCell cell)
        {
            string letter;
            switch (cell.type)
            {
                case CellType.CELL_TYPE_RED: letter = "R"; break;
                case CellType.CELL_TYPE_GREEN: letter = "G"; break;
                case CellType.CELL_TYPE_BLUE: letter = "B"; break;
                case CellType.CELL_TYPE_YELLOW: letter = "Y"; break;
                case CellType.CELL_TYPE_PURPLE: letter = "P"; break;
                case CellType.CELL_TYPE_LIFE: letter = "L"; break;
                case CellType.CELL_TYPE_MACTH_ANY_ATTACK: letter = "W"; break;
                case CellType.CELL_TYPE_IRON: letter = "I"; break;
                case CellType.CELL_TYPE_ADOBE: letter = "A"; break;
                case CellType.CELL_TYPE_DROP_BOTTOM: letter = "D"; break;
                case CellType.CELL_TYPE_BOMB_ANY: letter = "X"; break;
                default: letter = "."; break;
            }
            return cell.state == CellState.CELL_STATE_FREEZE ? letter.ToLowerInvariant() : letter;
        }

        public void Show(DataCell cell)
        {
            this.cell = cell;
            string text = Letter(cell);
            switch (cell.state)
            {
                case CellState.CELL_STATE_BOMB: text += "!"; break;
                case CellState.CELL_STATE_CROSS: text += "+"; break;
                case CellState.CELL_STATE_GOLD: text += "$"; break;
                case CellState.CELL_STATE_LOCKED: text += "#"; break;
                case CellState.CELL_STATE_EFFECT_X2: text += "2"; break;
                case CellState.CELL_STATE_EFFECT_X3: text += "3"; break;
            }
            marked = Time.time < bubbleUntil || Time.time < hintUntil;
            moved = IsMoving;
            text = Time.time < bubbleUntil ? "(" + text + ")" : text;
            text = Time.time < hintUntil ? text + "*" : text;
            GetComponent<UILabel>().text = moved ? text + "~" : text;
        }

        public void PlayBubbleAni()
        {
            bubbleUntil = Time.time + MarkTime;
            Show(cell);
        }

        public void PlayHintAni()
        {
            hintUntil = Time.time + MarkTime;
            Show(cell);
        }

        public void ClearHintAni()
        {
            hintUntil = -1;
            Show(cell);
        }

        void Update()
        {
            if ((marked && Time.time >= bubbleUntil && Time.time >= hintUntil) || moved != IsMoving)
            {
                Show(cell);
            }
        }
    }

    public static class BoardMoveAni
    {
        /// <summary>
        /// The cell at from slides from where it is to the place of to, or back to its own place.
        /// </summary>
        public static void MoveCell(GUIBoard board, DataCellPos from, DataCellPos to, bool back)
        {
            Transform cell = board.GetCell(from).mTrans;
            Vector3 place = board.CalcCellPos(back ? from.Row : to.Row, back ? from.Col : to.Col);
            StraightPathTweener.Begin(cell.gameObject, GUIBoard.MoveTime, cell.localPosition, place);
        }
    }

    /// <summary>
    /// Turns the pointer (the mouse on a desktop, a finger on a phone) into touch events at
    /// board points, and an Idle event when the board has not been touched for a while.
    /// </summary>
    public class GUIBoardInputMan : MonoBehaviour
    {
        private const float IdleTime = 5;
        private const int PointerId = 1;

        public event Action<BoardTouchEvent> TouchBeginned;
        public event Action<BoardTouchEvent> TouchMoved;
        public event Action<BoardTouchEvent> TouchEnded;
        public event Action<BoardTouchEvent> Idle;
        public Camera uiCamera;

        private IInputDevice device;
        private bool pressed;
        private Vector2 lastPos;
        private bool idleEnabled = true;
        private float idleSince;

        public static IInputDevice NewInputDevice()
        {
            bool phone = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
            return phone ? (IInputDevice)new TouchInputDevice() : new MouseInputDevice();
        }

        void Awake()
        {
            device = NewInputDevice();
            idleSince = Time.time;
        }

        // While the cameras are locked (a tutorial's mask is up) the board is not touched.
        void Update()
        {
            device.Update();
            bool now = device.IsPressed() && !Bean<UiMan>.Instance.IsCamerasLocked;
            Vector2 pos = now ? device.InputPos() : lastPos;
            if (now && !pressed)
            {
                Raise(TouchBeginned, pos);
            }
            else if (now && pos != lastPos)
            {
                Raise(TouchMoved, pos);
            }
            else if (!now && pressed)
            {
                Raise(TouchEnded, pos);
            }
            if (now || pressed)
            {
                idleSince = Time.time;
            }
            pressed = now;
            lastPos = pos;
            if (idleEnabled && Time.time - idleSince >= IdleTime)
            {
                idleSince = Time.time;
                Raise(Idle, pos);
            }
        }

        private void Raise(Action<BoardTouchEvent> handler, Vector2 screen)
        {
            if (handler != null)
            {
                Vector2 local = transform.InverseTransformPoint(uiCamera.ScreenToWorldPoint(screen));
                handler(new BoardTouchEvent { screenPosition = screen, localPosition = local, touchId = PointerId });
            }
        }

        public void DisableIdleEvent()
        {
            idleEnabled = false;
        }

        public void EnableIdleEvent()
        {
            if (!idleEnabled)
            {
                idleSince = Time.time;
            }
            idleEnabled = true;
        }
    }

    /// <summary>
    /// A cover over the board while it takes no moves: its text, and for the dead player the
    /// Revive and Lose buttons.
    /// </summary>
    public class GUIBoardMask : MonoBehaviour
    {
        private UILabel label;
        private GameObject revive;
        private GameObject lose;

        public void Build(Action onRevive, Action onLose)
        {
            label = gameObject.AddComponent<UILabel>();
            revive = UiWidgets.Button(gameObject, "Revive", Locale.L("fight.revive"), onRevive);
            lose = UiWidgets.Button(gameObject, "Lose", Locale.L("fight.lose"), onLose);
            Hide();
        }

        public void Show(string text, bool buttons)
        {
            label.text = text;
            revive.SetActive(buttons);
            lose.SetActive(buttons);
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The monsters of the battle, as buttons Monster0, Monster1... that select them.
    /// </summary>
    public class GUIMonsterHudList : MonoBehaviour
    {
        public event Action<int> OnMonsterClick;

        private readonly List<GUIMonster> monsters = new List<GUIMonster>();

        public GUIMonster GetMonster(int index)
        {
            return index >= 0 && index < monsters.Count && monsters[index].gameObject.activeSelf ? monsters[index] : null;
        }

        public GUIMonsterHud GetMonsterHud(int index)
        {
            GUIMonster monster = GetMonster(index);
            return monster != null ? monster.GetComponent<GUIMonsterHud>() : null;
        }

        public void Refresh(DataDungeonState state)
        {
            List<DataMonster> data = state.battle.monsters;
            for (int i = monsters.Count; i < data.Count; i++)
            {
                int index = i;
                GameObject go = UiWidgets.Button(gameObject, "Monster" + i, "", () => Click(index));
                go.transform.localPosition = new Vector3(i * 200, 0, 0);
                monsters.Add(go.AddComponent<GUIMonster>());
                go.AddComponent<GUIMonsterHud>();
            }
            for (int i = 0; i < monsters.Count; i++)
            {
                monsters[i].gameObject.SetActive(i < data.Count);
                if (i < data.Count)
                {
                    DataMonster m = data[i];
                    string text = m.IsDead ? Locale.L("fight.monster.dead", m.Conf.name)
                        : Locale.L("fight.monster", m.Conf.name, m.hp, m.hpMax, m.Attack, m.Defence, m.countdown);
                    monsters[i].GetComponent<UILabel>().text = state.selected == i && !m.IsDead ? text + Locale.L("fight.monster.target") : text;
                }
            }
        }

        /// <summary>
        /// A replay takes no clicks.
        /// </summary>
        private void Click(int index)
        {
            if (OnMonsterClick != null && !Bean<FightServer>.Instance.IsInReplay())
            {
                OnMonsterClick(index);
            }
        }
    }

    /// <summary>
    /// A monster on the screen.
    /// </summary>
    public class GUIMonster : MonoBehaviour
    {
    }

    public class GUIMonsterHud : MonoBehaviour
    {
    }

    public class GUIDungeonSceneMan
    {
        public GUIDungeonScene currentScene;
    }

    public class GUIDungeonContainer
    {
        public Camera cameraDungeon;
    }

    // The team's cards, shown and hidden by its trigger button, TeamInfo.
    public class GUICardStatusPanel : MonoBehaviour
    {
        public UILabel trigger;
    }

    /// <summary>
    /// Where the monsters stand: the monsters' objects of the hud list.
    /// </summary>
    public class GUIDungeonScene
    {
        private readonly GUIMonsterHudList monsters;

        public GUIDungeonScene(GUIMonsterHudList monsters)
        {
            this.monsters = monsters;
        }

        public GUIMonster GetMonster(int index)
        {
            return monsters.GetMonster(index);
        }
    }

    /// <summary>
    /// The team's cards as buttons Card0, Card1... that cast their skills; a card is a collider,
    /// a place to tap.
    /// </summary>
    public class GUIFightCardList : MonoBehaviour
    {
        private readonly List<GUIFightCard> cards = new List<GUIFightCard>();

        public GUIFightCard GetCard(int index)
        {
            return index >= 0 && index < cards.Count ? cards[index] : null;
        }

        public Vector2 GetCardPos(int index)
        {
            return cards[index].transform.localPosition;
        }

        public void Refresh(DataFightPlayer player, FightSkillMan skills, Action<int> onClick)
        {
            for (int i = cards.Count; i < player.cardList.Count; i++)
            {
                int index = i;
                GameObject go = UiWidgets.Button(gameObject, "Card" + i, "", () => onClick(index));
                go.transform.localPosition = new Vector3(i * 150, 0, 0);
                go.AddComponent<Collider>();
                cards.Add(go.AddComponent<GUIFightCard>());
            }
            for (int i = 0; i < cards.Count; i++)
            {
                DataFightCard card = player.GetCard(i);
                cards[i].Data = card;
                cards[i].gameObject.SetActive(card != null);
                if (card == null)
                {
                    continue;
                }
                ConfCardSkill skill = card.CardSkill;
                string state = skill == null ? Locale.L("fight.card.noskill") : !card.SkillHasCountLeft() ? Locale.L("fight.card.used", skill.name)
                    : skills.IsCardSkillReady(i) ? Locale.L("fight.card.ready", skill.name) : Locale.L("fight.card.wait", skill.name, card.cd);
                cards[i].GetComponent<UILabel>().text = Locale.L("fight.card", card.Conf.name, GUICell.Letter(new DataCell { type = card.Type }), card.Atk, state);
            }
        }
    }

    public class GUIFightCard : MonoBehaviour
    {
        public DataFightCard Data;

        public Transform trans
        {
            get { return transform; }
        }
    }

    /// <summary>
    /// The cells of each colour removed by the last action, in a slot of its own.
    /// </summary>
    public class GUIAttackStore : MonoBehaviour
    {
        private static readonly CellType[] Slots =
        {
            CellType.CELL_TYPE_RED, CellType.CELL_TYPE_GREEN, CellType.CELL_TYPE_BLUE, CellType.CELL_TYPE_YELLOW,
            CellType.CELL_TYPE_PURPLE, CellType.CELL_TYPE_LIFE, CellType.CELL_TYPE_MACTH_ANY_ATTACK,
        };

        private DataFightStatistics statistics;
        private readonly Dictionary<CellType, int> seen = new Dictionary<CellType, int>();

        public void Begin(DataFightStatistics statistics)
        {
            this.statistics = statistics;
            seen.Clear();
            foreach (KeyValuePair<CellType, int> kv in statistics.GetRemoveCellTypes())
            {
                seen[kv.Key] = kv.Value;
            }
        }

        public Vector2 GetStorePos(CellType type)
        {
            return new Vector2(Math.Max(Array.IndexOf(Slots, type), 0) * 100 + 50, 0);
        }

        public void Refresh()
        {
            var parts = new List<string>();
            foreach (CellType type in Slots)
            {
                int now, before;
                statistics.removeCells.TryGetValue(type, out now);
                seen.TryGetValue(type, out before);
                seen[type] = now;
                if (now > before)
                {
                    parts.Add(GUICell.Letter(new DataCell { type = type }) + " " + (now - before));
                }
            }
            GetComponent<UILabel>().text = Locale.L("fight.store", string.Join(", ", parts));
        }

        void Awake()
        {
            gameObject.AddComponent<UILabel>();
        }
    }

    /// <summary>
    /// The fight's sounds, played on the sound track.
    /// </summary>
    public class GUIFightAudio
    {
        public void PlayHint()
        {
            Bean<AudioTrackPlayer>.Instance.Play("sound", "fight_hint", false);
        }

        public void PlaySelectCell()
        {
            Bean<AudioTrackPlayer>.Instance.Play("sound", "fight_select_cell", false);
        }

        public void PlayWrongMove()
        {
            Bean<AudioTrackPlayer>.Instance.Play("sound", "fight_wrong_move", false);
        }
    }

    public static class GameObjectUtil
    {
        /// <summary>
        /// A point local to one transform, local to another.
        /// </summary>
        public static Vector2 GetRelativePos(Transform to, Transform from, Vector2 localPos)
        {
            return to.InverseTransformPoint(from.TransformPoint(localPos));
        }
    }

    public static class FightDebugUtils
    {
        /// <summary>
        /// Writes the fight as XML for a look at it, leaving out the statistics' count of removed
        /// cells (a dictionary); a fight that cannot be written is only logged.
        /// </summary>
        public static void SaveAsXML(DataLocalFight fight, string path)
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                using (StreamWriter writer = new StreamWriter(path))
                {
                    Serializer().Serialize(writer, fight);
                }
            }
            catch (Exception e)
            {
                LogMan.Warning("The fight cannot be written to {0}: {1}", path, e.Message);
            }
        }

        /// <summary>
        /// The fight that SaveAsXML wrote there, or null if there is none to read.
        /// </summary>
        public static DataLocalFight LoadXML(string path)
        {
            try
            {
                using (StreamReader reader = new StreamReader(path))
                {
                    return (DataLocalFight)Serializer().Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                LogMan.Warning("No fight can be read from {0}: {1}", path, e.Message);
                return null;
            }
        }

        private static XmlSerializer Serializer()
        {
            var overrides = new XmlAttributeOverrides();
            overrides.Add(typeof(DataFightStatistics), "removeCells", new XmlAttributes { XmlIgnore = true });
            overrides.Add(typeof(DataFriend.Type), new XmlAttributes { XmlType = new XmlTypeAttribute("FriendType") });
            return new XmlSerializer(typeof(DataLocalFight), overrides, new[]
            {
                typeof(DataFightLogActionCastSkill), typeof(DataFightLogActionMoveCell), typeof(DataFightLogActionRevive),
                typeof(DataFightLogActionSelectTarget), typeof(DataFightLogActionExplodeBombs), typeof(DataFightLogActionKillMonsters),
            }, null, null);
        }
    }
}
