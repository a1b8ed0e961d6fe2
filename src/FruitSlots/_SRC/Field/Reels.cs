/*
 * Runs the ring of reel sectors. Start fills each sector's type and rate from two fixed tables and
 * subscribes to model events for play, bets, status, win reset and idle changes. A play request
 * runs chained coroutines: PlayRoundAnim lights sectors in passes, and Stop sets _stopTrigger and
 * _targetSlot. At the end of a pass, StopAnim lights the final steps onto the target and sets
 * _isStopped. PlayFieldAnimation waits for that, flies stars to any further targets and fires
 * OnFieldAnimationComplete on the FSM. Idle patterns run while FieldIdleActive holds.
 */
using System.Collections;
using FruitSlots._SRC.Data;
using ZalmeNo;
using ZalmeNo.Base;
using ZalmeNo.Games.Common.Tools;
using ZalmeNo.Utils;
using UnityEngine;

namespace FruitSlots._SRC.Field
{
    public class Reels : MonoBehaviourLight
    {
        /// <summary>
        /// Seconds for a full lap; each sector waits this divided by the sector count, 0.5 / 24 ≈
        /// 0.021 s by default.
        /// </summary>
        [SerializeField] private float _timeCyclePlay = 0.5f;
        /// <summary>
        /// How many sectors the final approach in StopAnim lights before landing on the target.
        /// </summary>
        [SerializeField] private int _stopThreshold;
        [SerializeField] private float _idleCycleTime = 2.5f;
        
        [SerializeField] private ReelSector[] _sectors;
        [SerializeField] private ReelsConfig _reelsConfig;
        
        /// <summary>
        /// Local index the spin must land on, written by Stop and read once when StopAnim starts.
        /// </summary>
        private int _targetSlot = 0;

        
        [SerializeField] private ReelsLuckyStarPool _stars;

        
        /// <summary>
        /// Read only when a pass of PlayRoundAnim ends, so a stop takes effect at the end of the
        /// current lap.
        /// </summary>
        private bool _stopTrigger;

        private bool _isStopped;

        private int _currentIdleAnimId = 0;

        private void Start()
        {
            Initialize();
            
            // Each registration is undone in OnDestroy with the same type arguments and handler.
            Model.EventManager.AddAction<uint[], float>("FieldPlayAnimation", StartPlayFieldAnimation);
            Model.EventManager.AddAction<int>("OnBetsClear", ClearBets);
            Model.EventManager.AddAction<int, EFruitsType, int>("OnBetsChanged", BetsChanged);
            Model.EventManager.AddAction<EFruitGameStatus>("OnGameStatusChanged", OnGameStatusChanged);
            Model.EventManager.AddAction("StopWinAnim", ResetAllSectors);
            Model.EventManager.AddAction("OnFieldIdleActiveChanged", OnFieldIdleActiveChanged);
            
            OnFieldIdleActiveChanged();
        }

        private void OnDestroy()
        {
            Model.EventManager.RemoveAction<uint[], float>("FieldPlayAnimation", StartPlayFieldAnimation);
            Model.EventManager.RemoveAction<int, EFruitsType, int>("OnBetsChanged", BetsChanged);
            Model.EventManager.RemoveAction<int>("OnBetsClear", ClearBets);
            Model.EventManager.RemoveAction<EFruitGameStatus>("OnGameStatusChanged", OnGameStatusChanged);
            Model.EventManager.RemoveAction("StopWinAnim", ResetAllSectors);
            Model.EventManager.RemoveAction("OnFieldIdleActiveChanged", OnFieldIdleActiveChanged);
        }

        void Initialize()
        {
            // Sector i gets type sectorTypes[i] and rate sectorRates[i]; both tables have 24
            // entries.
            var sectorTypes = new[]
            {
                5,
                7,
                2,
                2,
                3,
                3,
                1,
                6,
                6,
                8,
                3,
                5,
                5,
                7,
                0,
                0,
                3,
                1,
                1,
                4,
                4,
                9,
                3,
                7
            };
            
            var sectorRates = new[]
            {
                0,
                0,
                50,
                0,
                0,
                3,
                0,
                0,
                3,
                0,
                0,
                3,
                0,
                0,
                3,
                0,
                0,
                3,
                0,
                3,
                0,
                0,
                0,
                3,
            };
            
            // The count comes from the table, so _sectors needs at least 24 entries, and any
            // beyond 24 are left uninitialised.
            var count = sectorTypes.Length;

            for (int i = 0; i < count; i++)
            {
                _sectors[i].Initialize((EFruitsType)sectorTypes[i], sectorRates[i]);
            }
        }

        void OnFieldIdleActiveChanged()
        {
            var state = Model.GetBool("FieldIdleActive");

            // _stateActivated holds the last applied flag, so repeated calls with the same value
            // neither restart nor stop anything.
            if (state == _stateActivated) return;
            
            _stateActivated = state;

            if (state)
            {
                StartCoroutine(PlayIdleFieldAnimation());
            }
            else
            {
                // StopAllCoroutines stops every coroutine on this component, including a running
                // spin.
                StopAllCoroutines();
            }
        }

        void ClearBets(int id)
        {
            foreach (var s in _sectors)
            {
                s.RemovePlayer(id);
            }
        }

        void BetsChanged(int id, EFruitsType type, int count)
        {
            _sectors.ForEach(sector =>
            {
                // Only sectors of the bet's type change, and a count of zero or less removes the
                // player's icon. A bet by player 2 on a type shared by three sectors puts the icon
                // on all three.
                if (sector.CurrentType != type) return;
                
                if (count <= 0)
                    sector.RemovePlayer(id);
                else sector.AddPlayer(id);
            });
        }
        
        void Play()
        {
            Model.EventManager.Invoke("OnSoundManagerLoop", "round_spin");
            // Cleared before the first pass so a stop left from the previous round cannot end this
            // spin at once.
            _stopTrigger = false;
            
            foreach (var s in _sectors)
                s.ResetThis();
            
            // With 24 sectors, start id 0 maps to local index 23, so the first pass lights only
            // the last sector and later passes run from 0.
            StartCoroutine(PlayRoundAnim(0));
        }
        
        void Stop(uint sectorId)
        {
            _stopTrigger = true;
            _targetSlot = TransformToSectorId((int)sectorId);
        }

        private bool _stateActivated;
        
        void OnGameStatusChanged(EFruitGameStatus status)
        {
            // Re-checks the idle flag on every status change; entering Bet also clears last
            // round's win effects.
            OnFieldIdleActiveChanged();
            
            if (status == EFruitGameStatus.Bet)
            {
                ResetAllSectors();
            }
        }
        
        void ResetAllSectors()
        {
            foreach (var s in _sectors)
                s.ResetThis();
        }
        
        void StartPlayFieldAnimation(uint[] targetSectors, float time)
        {
            // Stops idle or earlier spin coroutines so only this animation drives the lights.
            StopAllCoroutines();
            
            StartCoroutine(PlayFieldAnimation(targetSectors, time));
        }

        int TransformToSectorId(int serverSectorId)
        {
            // Server ids run the other way round the ring: with 24 sectors, 0 gives 23, 5 gives 18
            // and 23 gives 0. Only ids 0 to Length - 1 give valid indexes.
            return _sectors.Length - (serverSectorId + 1);
        }
        
        IEnumerator PlayFieldAnimation(uint[] targetSectors, float time)
        {
            // Time per target; with SPlayFruit passing 4 s per sector this is 4 s, so the stop is
            // requested after 2 s.
            var ts = time / targetSectors.Length;
            _isStopped = false;

            Play();

            yield return new WaitForSeconds(ts / 2);

            // The first target is where the spin lands, so targetSectors must hold at least one
            // entry.
            Stop(targetSectors[0]);

            while (!_isStopped)
            {
                yield return null;
            }

            // Each further target gets a star flown from the landing sector, one after another,
            // and lights its win effect once that star's flight time has passed.
            if (targetSectors.Length > 1)
            {
                Model.EventManager.Invoke("OnSoundManagerPlay", "lucky_win");
                
                var sectorFrom = _sectors[TransformToSectorId((int) targetSectors[0])];
                
                for (int i = 1; i < targetSectors.Length; i++)
                {
                    int sectorToIndex = TransformToSectorId((int) targetSectors[i]);
                    
                    ReelsLuckyStar star = _stars.GetItem();
                    Model.EventManager.Invoke("OnSoundManagerPlay", "lucky_sparkle");
                    star.Play(sectorFrom.transform.position, _sectors[sectorToIndex].transform.position);

                    yield return new WaitForSeconds(star.TimePlayAnim);
                    _sectors[sectorToIndex].PlayWinEffect();
                }
            }
            
            // SPlayFruit reacts to this by switching to Win.
            Settings.Fsm.Invoke("OnFieldAnimationComplete");
        }
        
        IEnumerator PlayRoundAnim(int startId)
        {
            var timePerEach = _timeCyclePlay / _sectors.Length;

            for (int i = TransformToSectorId(startId); i < _sectors.Length; i++)
            {
                _sectors[i].PlayLight();
                yield return new WaitForSeconds(timePerEach);
            }

            // Each pass ends by starting the next coroutine rather than looping, so
            // StopAllCoroutines ends the whole chain.
            StartCoroutine(_stopTrigger ? StopAnim() : PlayRoundAnim(_sectors.Length - 1));
        }

        IEnumerator StopAnim()
        {
            var timePerEach = _timeCyclePlay / _sectors.Length;
            int targ = _targetSlot;

            // Picks the sector where the last _stopThreshold steps start, so that they end on the
            // target. With 24 sectors and threshold 5, target 10 gives 5. Target 2 gives 2 - 5 =
            // -3, wrapped to 21, so the steps light 21, 22, 23, 0 and 1 before landing on 2.
            if (targ < _stopThreshold)
            {
                targ = _targetSlot - _stopThreshold;

                if (targ < 0)
                {
                    targ = _sectors.Length + targ;
                }
            }
            else
            {
                targ -= _stopThreshold;
            }
   
            // A pass always finishes at the last sector, so the chase carries on from 0 up to the
            // start of the approach.
            for (int i = 0; i < targ; i++)
            {
                _sectors[i].PlayLight();
                yield return new WaitForSeconds(timePerEach);
            }
            
            for (int i = 0; i < _stopThreshold; i++)
            {
                _sectors[targ].PlayLight();
                targ++;

                if (targ > _sectors.Length - 1)
                {
                    targ = 0;
                }
                
                yield return new WaitForSeconds(timePerEach);
            }
            Model.EventManager.Invoke("OnSoundManagerStop", "round_spin");
            _isStopped = true;
            
            // After the loop targ equals _targetSlot, so the win effect plays on the target.
            _sectors[targ].PlayWinEffect();
        }
        
        
        IEnumerator PlayIdleFieldAnimation()
        {
            // The integer overload excludes the upper bound, so one of patterns 0, 1 and 2 is
            // chosen at random to start.
            _currentIdleAnimId = Random.Range(0, 3);
            _stateActivated = true;
            
            int currentStartIndex = 0;
            
            var timeIdleOpen = _idleCycleTime * 0.4f;
            var timeIdleClose = _idleCycleTime * 0.6f;
            
            while (true)
            {
                currentStartIndex = 0;
                
                if (_currentIdleAnimId == 0)
                {
                    // Pattern 0: four sectors 6 apart light together, then the group moves one
                    // step every 0.8 s, e.g. 0, 6, 12, 18 then 1, 7, 13, 19. The 24 steps take
                    // 19.2 s and bring the start back to 0.
                    for (int c = 0; c < 24; c++)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            var id = (currentStartIndex + i * 6) % _sectors.Length;
                            _sectors[id].PlayIdleLight(timeIdleOpen, timeIdleClose);
                        }

                        yield return new WaitForSeconds(0.8f);

                        currentStartIndex = (currentStartIndex + 1) % _sectors.Length;
                    }
                    _currentIdleAnimId++;
                }
                
                if (_currentIdleAnimId == 1)
                {
                    // Pattern 1: four pairs light together and move two steps every 1.55 s,
                    // starting with 0, 1, 6, 7, 12, 13, 18, 19. The 24 steps take 37.2 s.
                    for (int c = 0; c < 24; c++)
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            var id = (currentStartIndex + i * 6) % _sectors.Length;
                            var id2 = (id + 1) % _sectors.Length;

                            _sectors[id].PlayIdleLight(timeIdleOpen, timeIdleClose);
                            _sectors[id2].PlayIdleLight(timeIdleOpen, timeIdleClose);
                        }

                        yield return new WaitForSeconds(1.55f);

                        currentStartIndex = (currentStartIndex + 2) % _sectors.Length;
                    }
                    _currentIdleAnimId++;
                }
                
                if (_currentIdleAnimId == 2)
                {
                    // Pattern 2: even and odd sectors light in turn every 2 s, 48 s in all.
                    var even = true;
                    
                    for (int c = 0; c < 24; c++)
                    {
                        for (int i = 0; i < _sectors.Length; i++)
                        {
                            if (even)
                            {
                                if (i % 2 == 0)
                                {
                                    _sectors[i].PlayIdleLight(timeIdleOpen, timeIdleClose);
                                }
                            }
                            else
                            {
                                if (i % 2 != 0)
                                {
                                    _sectors[i].PlayIdleLight(timeIdleOpen, timeIdleClose);
                                }
                            }
                        }
                       
                        yield return new WaitForSeconds(2f);
                        
                        even = !even;
                    }

                    // The patterns then run 0, 1, 2 in a loop until StopAllCoroutines ends the
                    // coroutine.
                    _currentIdleAnimId = 0;
                }
            }
        }
    }
}
