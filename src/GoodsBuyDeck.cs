/// <summary>
/// Compared with the ItemIndex of the server's Deck goods.
/// </summary>
public enum GoodsBuyDeck
{
    none = 0,
    UnlockJump1deck,
    UnlockJump2deck,
    UnlockJump3deck,
    UnlockJump4deck,
    UnlockSmash1deck,
    UnlockSmash2deck,
    UnlockSmash3deck,
    UnlockSmash4deck,
    UnlockFly1deck,
    UnlockFly2deck,
    UnlockFly3deck,
    UnlockFly4deck,
}
