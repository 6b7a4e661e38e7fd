public class Adunion4Unity : Evledex4Unity
{
}
