/// <summary>
/// Enemy states as declared: CREEP_UP, CHASE, ATTACK and DEAD, with values 0 to 3.
/// </summary>
public enum StateEnemy {CREEP_UP,CHASE,ATTACK,DEAD};
