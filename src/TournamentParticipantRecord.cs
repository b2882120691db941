/*
 * Read-only view of one tournament entry, either an individual or a chapter, exposing rank,
 * resource total, identity and chapter details; chapterRank is nullable, so it may hold no value.
 */
using UnityEngine;

public interface TournamentParticipantRecord
{
    int rankPosition { get; }
    int resourceAmount { get; }
    string resourceType { get; }
    string displayName { get; }
    string faction { get; }
    CHAPTER_MEMBER_RANK? chapterRank { get; }
    int level { get; }
    string chapterDisplayName { get; }
    string chapterGUID { get; }
    string chapterIconString { get; }
    string objectGUID { get; }
    TournamentParticipantType participantType { get; }
    string playersObjectGUID { get; }
}
