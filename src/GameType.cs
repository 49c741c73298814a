public enum GameType
{
    Null,
    Ready,
    BottomPour,
    PlayHand,
    GameOver,
}
