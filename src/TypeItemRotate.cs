/// <summary>
/// Kinds of pickup. RotateItem spins coin and bullet items; a shield item does not spin.
/// </summary>
public enum TypeItemRotate {
	coin,
	bullet,
	shield
}
