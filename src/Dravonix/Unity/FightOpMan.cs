/*
 * Turns board input into fight actions and coordinates them with replays. Touch begin, move and
 * end events from the board input manager start a drag. Once the drag passes the DragMan threshold
 * it becomes a direction, which either swaps two cells or plays a rejected-swap animation. Idle
 * events show the fight server's best move as a hint, and monster clicks toggle the selected
 * target. Lock flags block drags while an action animates, a replay runs or the dungeon is won;
 * skill casts made while locked wait in a queue. Each Unlock runs the next queued action or, in a
 * replay, the next logged step and a checksum check. Init wires the input manager that Lock and
 * Unlock use, so it must come first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Dravonix;
using Dravonix.UI;

/// <summary>
/// Carries one board touch: its screen position, its position local to the board and its touch id.
/// </summary>
public class BoardTouchEvent
{
    public Vector2 screenPosition;
    public Vector2 localPosition;
    public int touchId;

    public override string ToString()
    {
        return string.Format("[BoardTouchEvent: touchId: {0}, screenPosition: {1}, localPosition: {2}]",
            touchId, screenPosition, localPosition);
    }
}

namespace Dravonix.Unity
{
    public class DragMan
    {
        /// <summary>
        /// The minimum offset on one axis before a drag counts. Axes are tested left, right, down,
        /// up in that order, so a drag from (0, 0) to (−30, 40) is reported as left.
        /// </summary>
        private static float thresold = 20;
        public static MoveDirection CalcDragDirection(Vector2 start, Vector2 end)
        {
            if (start.x - end.x >= thresold)
            {
                return MoveDirection.MOVE_LEFT;
            }
            if (end.x - start.x >= thresold)
            {
                return MoveDirection.MOVE_RIGHT;
            }
            if (start.y - end.y >= thresold)
            {
                return MoveDirection.MOVE_DOWN;
            }
            if (end.y - start.y >= thresold)
            {
                return MoveDirection.MOVE_UP;
            }
            return MoveDirection.MOVE_NONE;
        }
    }

    public class FightOpMan
    {
        /// <summary>
        /// Reasons combine as bits. With Action and Replay both set, locked holds 0x3, and the
        /// board stays locked until both are cleared.
        /// </summary>
        [System.Flags]
        public enum LockReason
        {
            None = 0x0,
            Action = 0x1,
            Replay = 0x2,
            DungeonWin = 0x4,
        };

        /// <summary>
        /// The touch that started the current drag; it is set to 0 when that touch ends over the
        /// board.
        /// </summary>
        private int touchId;
        private bool isDragging;
        private Vector2 dragStartPoint;

        private GUIBoardInputMan inputMan;
        private GUIFight gui;
        private GUIBoard board;
        private GUIMonsterHudList monsterHudList;
        private GUIBoardMask boardMask;
        private BoardScanner.CalcWeight calcWeight;
        /// <summary>
        /// Starts true, so the first valid touch calls ClearHint on an empty list.
        /// </summary>
        private bool isShowingHint = true;

        private readonly ReplayOperationStream replayOperationStream = new ReplayOperationStream();
        private readonly QueuedActions queuedActions = new QueuedActions();
        private LockReason locked = LockReason.None;
        /// <summary>
        /// Cells animated by the last hint, kept so that ClearHint can stop those animations.
        /// </summary>
        private readonly List<DataCellPos> hintPosArray = new List<DataCellPos>();
        // The message that the replay is over, until it is closed or the screen clears this.
        private WaitResult replayFinish;

        public void Lock(LockReason reason)
        {
            locked |= reason;
            // Locking stops idle events, so no hint appears while an action animates or a replay
            // runs.
            inputMan.DisableIdleEvent();
        }

        public void Unlock(LockReason reason)
        {
            // Clears only the given flag; any other reasons stay set.
            locked = locked & ~reason;
            // A queued action always goes first. Replay steps advance only when Replay is the sole
            // remaining flag and the stream is not paused. For example, Unlock(Action) during a
            // replay leaves locked at Replay, so the next logged step runs, and its checksum is
            // checked only if that step did not pause the stream.
            if (queuedActions.Count > 0)
            {
                RunNextQueuedAction();
            }
            else if (locked == LockReason.Replay && !replayOperationStream.IsPaused())
            {
                ReplayNextOp();
                if (!replayOperationStream.IsPaused())
                {
                    CheckStateCheckSum();
                }
            }

            // Input returns to idle, and a leftover drag is dropped, only when nothing is locked
            // and nothing is queued.
            if (locked == LockReason.None && queuedActions.Count == 0)
            {
                isDragging = false;
                inputMan.EnableIdleEvent();
            }
        }

        public void HideBoardMask()
        {
            boardMask.Hide();
        }

        public bool IsLocked()
        {
            return locked != LockReason.None;
        }

        public bool IsLockedOn(LockReason reason)
        {
            return (locked & reason) != LockReason.None;
        }

        public bool IsShowingHint
        {
            get { return isShowingHint; }
            set
            {
                // Switching off stops the shown hint animations; switching on only sets the flag.
                if (!value && isShowingHint)
                {
                    ClearHint();
                }
                isShowingHint = value;
            }
        }

        public void Init(GUIFight gui)
        {
            this.gui = gui;
            inputMan = gui.inputMan;
            board = gui.uiBoard;
            monsterHudList = gui.uiMonsterHudList;
            boardMask = gui.uiBoardMask;
            // Each Init needs a matching Clear, because event subscriptions add up.
            inputMan.TouchBeginned += OnTouchBeginned;
            inputMan.TouchEnded += OnTouchEnded;
            inputMan.TouchMoved += OnTouchMoved;
            inputMan.Idle += OnIdle;
            monsterHudList.OnMonsterClick += OnMonsterClick;
            replayOperationStream.Clear();
        }

        public void Clear()
        {
            inputMan.TouchBeginned -= OnTouchBeginned;
            inputMan.TouchEnded -= OnTouchEnded;
            inputMan.TouchMoved -= OnTouchMoved;
            inputMan.Idle -= OnIdle;

            monsterHudList.OnMonsterClick -= OnMonsterClick;
            replayOperationStream.Clear();
            queuedActions.Clear();
            // The field is nulled before SetFinish, so if the message's OnFinish callback in
            // ReplayNextOp runs, it sees null and does not leave the dungeon.
            WaitResult shown = replayFinish;
            replayFinish = null;
            if (shown != null)
            {
                shown.SetFinish();
            }
        }

        public void QueueCastSkill(int index, DataCellPos dataCellPos)
        {
            // While locked, the cast is queued, replacing an earlier queued cast of the same card,
            // and it runs from Unlock. Otherwise it is cast at once and its Result is not used.
            if (IsLocked())
            {
                queuedActions.QueueCastSkill(index, dataCellPos);
            }
            else
            {
                gui.CastSkill(index, dataCellPos);
            }
        }

        public void StartReplay(DataFightLog log, int setNextStep)
        {
            // Lock is set before the log loads, so input is blocked; steps then advance only from
            // a later Unlock. SetPos skips earlier entries, so setNextStep 3 starts at the fourth
            // logged action.
            Lock(LockReason.Replay);
            replayOperationStream.Reset(log);
            replayOperationStream.SetPos(setNextStep);
        }

        public void ClearHint()
        {
            // hintPosArray is left as it is; ShowHint empties it before refilling it.
            foreach (DataCellPos cellPos in hintPosArray)
            {
                gui.uiBoard.ClearHintAnimation(cellPos);
            }
            isShowingHint = false;
        }

        /// <summary>
        /// When the log runs out, the stream pauses and the player leaves the dungeon once the
        /// message closes; a replay begun again meanwhile closes it and stays. A failed action
        /// also pauses the stream and stops the replay.
        /// </summary>
        private void ReplayNextOp()
        {
            DataFightLogItem item = replayOperationStream.GetNext();
            if (item == null)
            {
                // Pausing stops later Unlocks from asking for more steps.
                replayOperationStream.Pause();
                replayFinish = Bean<UiDialogMan>.Instance.ShowMessage(Locale.L("fight.replay.finish")).OnFinish(() =>
                {
                    // Checked so that Clear, which nulls the field first, can close the message
                    // without leaving the dungeon.
                    if (replayFinish != null)
                    {
                        Bean<SceneFight>.Instance.DropAndLeaveDungeon();
                    }
                });
            }
            else
            {
                // Only a failure pauses here; after a success, Unlock does the checksum check.
                Result result = ReplayOperation.DoAction(gui, item);
                if (result != Result.SUCCESS)
                {
                    replayOperationStream.Pause();
                    Bean<GameMan>.Instance.ShowMessageFail(result);
                }
            }
        }

        private void RunNextQueuedAction()
        {
            // Failed actions are dropped and the next one is tried. The loop stops after the first
            // success and leaves the rest for later Unlocks. For example, [cast 1 fails, cast 2
            // succeeds, move] runs cast 2 and keeps the move queued.
            while (queuedActions.Count > 0)
            {
                DataFightLogItem item = queuedActions.GetNext();
                Result result = ReplayOperation.DoAction(gui, item);
                if (result == Result.SUCCESS)
                {
                    break;
                }
            }
        }

        private void CheckStateCheckSum()
        {
            // GetNext has already advanced the position, so after k logged actions the live state
            // is compared with the checksum stored at index k. A mismatch pauses the stream, saves
            // the local fight to the debug replay folder and shows a desync failure.
            if (!DataFightStateCheckSum.IsSame(
                replayOperationStream.GetCurrentCheckSum(),
                Bean<FightServer>.Instance.GetCheckSum()))
            {
                replayOperationStream.Pause();
                FightDebugUtils.SaveAsXML(Bean<GameData>.Instance.localfight,
                    AppConfig.path.DebugReplayFolder + "/replay_last_desync.xml");
                Bean<GameMan>.Instance.ShowMessageFail(Result.ReplayInvalid_Desync);
            }
        }

        private void ShowHint(params DataCellPos[] poses)
        {
            gui.uiAudioPlayer.PlayHint();
            // The positions are stored before animating, so that ClearHint can later stop exactly
            // these cells.
            hintPosArray.Clear();
            foreach (DataCellPos cellPos in poses)
            {
                hintPosArray.Add(cellPos);
            }
            foreach (DataCellPos cellPos in poses)
            {
                gui.uiBoard.PlayHintAnimationOnce(cellPos);
            }
            isShowingHint = true;
        }

        private void OnTouchBeginned(BoardTouchEvent touchEvent)
        {
            // A second touch during a drag is ignored, and touchId stays with the first finger.
            if (isDragging)
            {
                return;
            }

            int row, col;
            // A touch off the board starts nothing and leaves the current hint showing.
            board.CalcCellIndex(touchEvent.localPosition, out row, out col);
            if (!board.IsValidCol(col) || !board.IsValidRow(row))
            {
                return;
            }

            // Any touch on a board cell hides the hint, even while locked.
            if (isShowingHint)
            {
                ClearHint();
            }

            GUICell uiCell = board.GetCell(row, col);
            DataCell cell = board.GetCellData(row, col);
            if (uiCell != null && BoardCellAnimation.HasSelectAnimation(cell))
            {
                gui.uiAudioPlayer.PlaySelectCell();
                uiCell.PlayBubbleAni();
            }

            // A drag begins even while locked; OnTouchMoved then refuses to act on it.
            dragStartPoint = touchEvent.localPosition;
            isDragging = true;
            touchId = touchEvent.touchId;
        }

        private void OnTouchMoved(BoardTouchEvent touchEvent)
        {
            if (IsLocked())
            {
                return;
            }
            if (isDragging)
            {
                // The direction is measured from the drag start, not from the previous move.
                // isDragging is cleared after acting, so one drag gives at most one swap.
                MoveDirection dir = DragMan.CalcDragDirection(dragStartPoint, touchEvent.localPosition);
                if (dir == MoveDirection.MOVE_NONE)
                {
                    return;
                }
                PerformAction(dragStartPoint, dir);
                isDragging = false;
            }
        }

        private void PerformAction(Vector3 dragPoint, MoveDirection direction)
        {
            if (IsLocked())
            {
                return;
            }

            int row, col;
            board.CalcCellIndex(dragPoint, out row, out col);
            DataCellPos cellPos0 = new DataCellPos(row, col);
            // A neighbour off the board is invalid, and then nothing happens.
            DataCellPos cellPos1 = cellPos0.GetAdjacent(direction);
            if (cellPos1.IsValid)
            {
                BoardSwapState swapState = Bean<FightServer>.Instance.CheckSwapable(cellPos0, cellPos1);
                // Swap states other than these two do nothing.
                switch (swapState)
                {
                    case BoardSwapState.Swapable:
                        gui.MoveCell(cellPos0, cellPos1);
                        break;
                    case BoardSwapState.NotSwapable:
                        // Plays a there-and-back animation without changing the fight state.
                        gui.ScheduleNow(FakeExchange(cellPos0, cellPos1), "FakeExchange(cellPos0, cellPos1)");
                        break;
                }
            }
        }

        private IEnumerator FakeExchange(DataCellPos cellPos0, DataCellPos cellPos1)
        {
            // One lock covers both halves of the animation. The Unlock at the end then resumes
            // queued actions or the replay.
            Lock(LockReason.Action);

            gui.uiAudioPlayer.PlayWrongMove();
            BoardMoveAni.MoveCell(board, cellPos0, cellPos1, false);
            BoardMoveAni.MoveCell(board, cellPos1, cellPos0, false);
            yield return board.WaitCellMove();

            BoardMoveAni.MoveCell(board, cellPos0, cellPos1, true);
            BoardMoveAni.MoveCell(board, cellPos1, cellPos0, true);
            yield return board.WaitCellMove();

            Unlock(LockReason.Action);
        }

        private void OnTouchEnded(BoardTouchEvent touchEvent)
        {
            // Ends of touches other than the drag's own are ignored.
            if (touchId != touchEvent.touchId)
            {
                return;
            }

            int row, col;
            board.CalcCellIndex(touchEvent.localPosition, out row, out col);
            if (!board.IsValidCol(col) || !board.IsValidRow(row))
            {
                return;
            }

            touchId = 0;
            isDragging = false;
        }

        private void OnIdle(BoardTouchEvent touchEvent)
        {
            // No hint is shown when the fight server returns an invalid pair.
            DataCellPosPair pair = Bean<FightServer>.Instance.FindBestMove();
            if (pair.IsValid)
            {
                ShowHint(pair.Pos1, pair.Pos2);
            }
        }

        private void OnMonsterClick(int monsterIndex)
        {
            // Clicking the already selected monster deselects it with −1. Clicking another monster
            // selects it. Monsters the server will not select are ignored.
            if (Bean<FightServer>.Instance.CanSelectedMonster(monsterIndex))
            {
                DataMonster monster = Bean<FightServer>.Instance.GetSelectedMonster();
                if (monster != null && monster.index == monsterIndex)
                {
                    gui.SelectMonster(-1);
                }
                else
                {
                    gui.SelectMonster(monsterIndex);
                }
            }
        }
    }
}
