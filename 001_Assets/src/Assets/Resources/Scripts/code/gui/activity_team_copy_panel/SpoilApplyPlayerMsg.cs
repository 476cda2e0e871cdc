/*
 * Pairs one applicant's record with its 1-based display ranking.
 */
using UnityEngine;
public class SpoilApplyPlayerMsg {
    public int ranking;
    public NetProtocol.SpoilApplyPlayerMsgDown down;
}
