namespace BrateLix.Net.Command
{
    public class SCMD12005 : BaseCommand
    {
        public int result;
        public int sceneid;
    }
}
