// Stand-in for the game-centre sign-in service, written for this project from the game's calls:
// the service is not rebuilt, the game only sets its release flag.
public class SocialManager
{
	public static bool ReleaseFlag;
}
