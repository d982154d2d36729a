/*
 * Holds three Inspector fonts in a static array for other scripts.
 */
using UnityEngine;

public class Fonts : MonoBehaviour 
{
	public Font font0;
	public Font font1;
	public Font font2;
	public static Font[] fonts;

	void Awake()
	{
		fonts = new Font[3]{font0, font1, font2};
	}
}
