/*
 * Drives a chain effect that hops between units. Start picks the chain's first origin, either the
 * caster or the skill's target unit, and asks SelectTarget for a nearby unit, which attaches a
 * pooled chain object. Action then updates every ChainItem each frame. Each link stretches its
 * chain over _flyTime, then spends one of the shared _hitCount hops, damages and buffs its target,
 * and adds a new link starting from the unit just hit while hops remain. When no target is found
 * or the hops run out, tv.Notify.broadcast(1) is sent, and End recycles the chain objects after a
 * delay.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace SkillTrigger
{
    public class SkillPart_FxConnect : SkillPartBase
    {
        /// <summary>
        /// One link of the chain. It follows a start unit and a target unit and keeps its own
        /// elapsed time, so several links can be in flight at once.
        /// </summary>
        public class ChainItem
        {
            public GameObject _fxHead;
            public GameObject _fxChain;
            public GameObject _fxHit;
            public Unit _chainStart;
            public Unit _target;
            public Vector3 _chainStartPos;
            public Vector3 _chainStartEnd;

            protected float _curTime;
            protected bool _hasHit;
            protected bool _hasFinish;

            public ChainItem()
            {
                _curTime = 0;
                _hasHit = false;
                _hasFinish = false;
            }

            public virtual void Update(SkillPart_FxConnect skillPart)
            {
                _curTime += Time.deltaTime;
              
                // Positions are refreshed only while the unit is alive. A dead unit leaves its
                // last known position, so the chain still ends where that unit died.
                if (_chainStart != null && !_chainStart.Dead)
                {
                    _chainStartPos = _chainStart.transform.position+skillPart._offset;
                }

                if (_target != null)
                {
                    if(!_target.Dead)
                    {
                        _chainStartEnd = _target.transform.position + skillPart._offset;
                    }
               
                    _fxChain.transform.LookAt(new Vector3(_chainStartEnd.x, _fxChain.transform.position.y, _chainStartEnd.z));
                    _fxChain.transform.position = _chainStartPos + skillPart._offset;
                    // Only horizontal distance counts, since y is zeroed. The chain object is also
                    // turned to face the end point at its own height.
                    var direction = _chainStartPos - _chainStartEnd;
                    direction.y = 0;
                    var magnitude = Vector3.Magnitude(direction);
                    // The z scale grows from 1 to the full distance as _curTime/_flyTime runs from
                    // 0 to 1, and Mathf.Lerp clamps it after that. Example: distance 6, _flyTime
                    // 0.4, _curTime 0.2 gives 1 + (6 - 1) * 0.5 = 3.5.
                    _fxChain.transform.localScale = new Vector3(1f, 1f, Mathf.Lerp(1, magnitude, _curTime / skillPart._flyTime));

                    // _hasHit makes the landing run once per link, even though Update keeps being
                    // called on the link afterwards.
                    if (!_hasHit && _curTime >= skillPart._flyTime)
                    {
                        _hasHit = true;
                        // _hitCount is shared by all links, so it counts hops for the whole chain.
                        // Example: starting at 3, the first landing leaves 2 and adds a link, the
                        // second leaves 1 and adds one, and the third leaves 0 and broadcasts
                        // instead.
                        skillPart._hitCount--;

                        // A link that lands on the caster adds no further hop and sends no
                        // broadcast.
                        if (_target != skillPart.tv.BelongUnit)
                        {
                            if (skillPart._hitCount >=1)
                            {
                                ChainItem index = new ChainItem();
                                index._chainStart = _target;
                                index._chainStartPos = _chainStartEnd;
                                skillPart._chainList.Add(index);
                                // The unit just hit joins _playerArr before the next search, which
                                // passes that list to FightTools.FindCurrentTarget.
                                skillPart._playerArr.Add(index._chainStart);
                                skillPart.SelectTarget(index);
                            }
                            else
                            {
                                skillPart.tv.Notify.broadcast(1);
                            }
                        }

                        _hasFinish = true;
                        int atkValue = GameControl.Instance.CalAttackValue(skillPart.tv.BelongUnit, skillPart.tv.skillConfigData);
                        _target.OnDamage(skillPart.GetValue(atkValue), skillPart.tv.BelongUnit);

                        // Buffs are added only when the hit left the target alive.
                        if (skillPart.buffs.Count > 0 && _target != null && !_target.Dead)
                        {
                            _target.buffSystem.Add(BuffManager.Ins.GetBuffEntitys(_target, skillPart.buffs, null, skillPart.tv.CurLv));
                        }
                    }
                }
                else
                {
                    // With no target this branch runs on every Update call, and each call
                    // schedules Clear through TimerSystem with 800.
                    TimerSystem.Inst.AddModeTimer(800, () =>
                    {
                        Clear();
                    }, true);
                }
            }

            /// <summary>
            /// Recycling waits a further 500 on TimerSystem. _fxChain is read when that timer
            /// fires, not when Clear is called.
            /// </summary>
            public void Clear()
            {
                if (_fxChain != null)
                {
                    TimerSystem.Inst.AddModeTimer(500, () =>
                    {
                        GamePool.Ins.RecycleGO(_fxChain.name, _fxChain.transform, false);
                    }, true);
                }
            }
        }

        public float _flyTime = 0.4f;
        public string _fxHeadStr;
        public string _fxChainStr;
        public List<Unit> _playerArr;
        public int _hitCount;
        public bool _startBySelf;
        public float _dis;
        public  SkillDamageTarget damageTarget;
        /// <summary>
        /// Filled only in Start, and only for the Self, All or SameSide damage targets. Otherwise
        /// it stays empty and no buffs are applied.
        /// </summary>
        private List<BuffData> buffs = new List<BuffData>();
        protected List<ChainItem> _chainList;
        /// <summary>
        /// Lifts the chain endpoints one unit above the units' positions.
        /// </summary>
        protected Vector3 _offset=Vector3.up;

        public SkillPart_FxConnect(SkillGroupBase _belongGroup, SkillPartConditionBase condition, float flyTime, int hitCount, string fxHead, string fxChain, string fxHit, bool startBySelf, float dis) : base(_belongGroup, condition)
        {
            _flyTime = flyTime;
            _fxHeadStr = fxHead;
            _fxChainStr = fxChain;
            _hitCount = hitCount;
            _startBySelf = startBySelf;
            _dis = dis;
        }

        protected virtual void SelectTarget(ChainItem chainItem)
        {
            // The search is centred on the caster's position with radius _dis, not on the link's
            // start unit.
            chainItem._target = FightTools.FindCurrentTarget(tv.BelongUnit.UnitType, tv.BelongUnit.transform.position, _dis, _playerArr);

            if (chainItem._target != null)
            {
                chainItem._fxChain = GamePool.Ins.GetGO(_fxChainStr, true, GamePool.PoolType.Prefab);
                chainItem._chainStartEnd = chainItem._target.transform.position+_offset;
            }
            else
            {
                // With no unit in range the chain ends here. The link keeps a null _target, so
                // Update takes its Clear branch.
                tv.Notify.broadcast(1);
            }
        }

        public override void Start()
        {
            if (damageTarget == SkillDamageTarget.Enemy ||damageTarget == SkillDamageTarget.All ||damageTarget == SkillDamageTarget.SameSide)
            {
                    if (tv.skillConfigData.SkillBuff.Length > 0)
                    {
                        buffs.AddRange(BuffManager.Ins.GetBuffDatas(tv.BelongUnit, tv.TarUnit, tv.skillConfigData.SkillBuff));
                    }
            }

            // Start creates fresh lists, so links and visited units from an earlier run are
            // dropped.
            _playerArr = new List<Unit>();
            _chainList = new List<ChainItem>();
            ChainItem item = new ChainItem();

            if(_startBySelf)
            {
                item._chainStart = tv.BelongUnit;
            }
            else
            {
                item._chainStart = tv.TarUnit;
            }

            // With no origin unit the chain ends at once. _chainList stays empty, so Action
            // updates nothing.
            if (item._chainStart == null)
            {
                tv.Notify.broadcast(1);
                return;
            }

            _chainList.Add(item);
            SelectTarget(item);
        }

        public override void Action()
        {
            // Count is read on every pass, so a link added by an Update call during this loop is
            // updated in the same frame.
            for (int i = 0; i < _chainList.Count; i++)
            {
                _chainList[i].Update(this);
            }
        }

        public override void End()
        {
            base.End();
            // Links are cleared after 500 on TimerSystem, and each Clear then waits another 500
            // before recycling its chain object.
            TimerSystem.Inst.AddModeTimer(500, () =>
            {
                for (int i = 0; i < _chainList.Count; i++)
                {
                    _chainList[i].Clear();
                }
                _chainList.Clear();
            }, true);
        }
    }
}
