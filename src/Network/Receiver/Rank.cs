/*
 * Fills the ranking cache from server ranking responses. Awake registers for the overall and
 * per-stage ranking responses, OnEvent routes them by type, and each handler writes into the
 * shared Bag.Rank singleton before announcing ServerRanking or StageRanking. Overall rankings go
 * into a RankCache found by a cache key, are capped at 20 entries and get a refresh time 20
 * seconds ahead. Stage rankings are stored per stage id.
 */
using RALNEZO.Content;
using RALNEZO.Content.Instance.Bag;
using static RALNEZO.Define;
using UnityEngine;

namespace RALNEZO.Network.Receiver
{
    /// <summary>
    /// 랭킹 관련 수신 받아 처리
    /// </summary>
    public class Rank : MonoSingletonUndyingPassive<Rank>, EventManager.IHandler
    {
        public void OnEvent(IEvent iEvent)
        {
            if (iEvent is RankingRes) { this.OnPacket(iEvent as RankingRes); }
            else if (iEvent is StageRankingRes) { this.OnPacket(iEvent as StageRankingRes); }
        }

        // 이벤트 등록 해제
        private void Awake()
        {
            // Registration here happens in Awake, which runs earlier than the Start used by the
            // other receivers.
            RankingRes.Register(this);
            StageRankingRes.Register(this);
        }

        private void OnDestroy()
        {
            RankingRes.Unregister(this);
            StageRankingRes.Unregister(this);
        }

        /// <summary>
        /// 서버 랭킹 정보 처리
        /// </summary>
        /// <param name="packet"></param>
        private void OnPacket(RankingRes packet)
        {
            if (packet.errorcode != (long)RES_CODE.SUCCEEDED)
            {
                return;
            }

            // cRank counts the entries added, and the check runs after each add. Starting at 1,
            // the loop stops right after the 20th entry, e.g. 35 received rankings keep only the
            // first 20.
            int cMaxRank = 20;      // 소유 정보 가능 수 // 서버에 요청해서 받아오는 수
            int cRank = 1;          // 요청 횟수 체크

            float cCachingTimer = 20.0f;

            // 크루 정보는 따로 처리
            if (packet.ranktype == (long)Define.RANKINGTYPE.CREWLEVEL)
            {
                // Crew rankings use a fixed first key argument instead of packet.total and are
                // stored as Crew objects. If no cache exists for the key, the response is dropped
                // without any notification.
                Content.Instance.Bag.Rank.RankCache serverRank = Content.Instance.Bag.Rank.Inst.GetServerRank(Content.Instance.Bag.Rank.CacheKey(2L, packet.ranktype));
                if (serverRank == null)
                {
                    return;
                }

                serverRank.updatableAt = Time.time + cCachingTimer;

                serverRank.crews.Clear();

                foreach (RankingRes.Ranking info in packet.ranking)
                {
                    Content.Instance.Crew ourCrew = new Content.Instance.Crew(info);

                    serverRank.crews.Add(ourCrew);

                    if (cMaxRank <= cRank)
                    {
                        break;
                    }
                    cRank++;
                }
            }
            else
            {
                // Account rankings are keyed by packet.total and the rank type and stored as
                // OtherAccount objects built with that rank type; a missing cache drops the
                // response.
                Content.Instance.Bag.Rank.RankCache serverRank = Content.Instance.Bag.Rank.Inst.GetServerRank(Content.Instance.Bag.Rank.CacheKey(packet.total, packet.ranktype));
                if (serverRank == null)
                {
                    return;
                }

                serverRank.updatableAt = Time.time + cCachingTimer;
                serverRank.accounts.Clear();

                foreach (RankingRes.Ranking info in packet.ranking)
                {
                    Content.Instance.OtherAccount ourAccount = new Content.Instance.OtherAccount((Define.RankType)packet.ranktype, info);

                    serverRank.accounts.Add(ourAccount);

                    if (cMaxRank <= cRank)
                    {
                        break;
                    }
                    cRank++;
                }
            }

            Proxy.NotifyContentChanged(Define.Contents.ServerRanking, RALNEZO.Content.Instance.Bag.Rank.Inst, packet);
        }

        /// <summary>
        /// 스테이지별 랭킹 처리
        /// </summary>
        /// <param name="packet"></param>
        private void OnPacket(StageRankingRes packet)
        {
            if (packet.errorcode != (long)RES_CODE.SUCCEEDED)
            {
                return;
            }

            // 스테이지 개수만큼 처리
            foreach (StageRankingRes.Stages info in packet.stages)
            {
                // An existing entry for the stage is removed before the new one is added, so each
                // stage id holds the latest response.
                StageRankingRes.Stages stageInfo = Content.Instance.Bag.Rank.Inst.GetStageRank(info.stageid);

                // 스테이지 정보 하나만 있다고 가정(보는 쪽에서 해당 스테이지에 대한 정보만 요청)
                if (stageInfo != null)
                {
                    Content.Instance.Bag.Rank.Inst.RemoveStageRank(info.stageid);
                }

                Content.Instance.Bag.Rank.Inst.AddStageRank(info.stageid, info);
            }

            Proxy.NotifyContentChanged(Define.Contents.StageRanking, RALNEZO.Content.Instance.Bag.Rank.Inst, packet);
        }
    }
}
