/*
 * Declares the command record queued for the communication manager and the callback delegates that
 * report a result code, the command and, for reads, the received bytes. Kind picks among reads, a
 * wait, two write forms and two connection types.
 */
namespace CODE {
    public delegate void DoneDelegate(int Res, CommandClass Val);

    public delegate void AskData_Delegate(int Res, CommandClass Val, byte[] ReceiveData);

    public enum CommandKind {
        ReadCommand,
        ReadKeyTableCommand,
        WaitCommand,
        Write0x10Command,
        Write0x06Command,
        RS232Connect,
        USBConnect
    }

    /// <summary>
    /// 排入 ManageClass 佇列的一筆命令
    /// </summary>
    public class CommandClass {
        public CommandKind Kind;
        public int Adress;
        public int Len;
        public int PageNumber;
        public string Description;
        public int DelayTime;
        public bool UseInterfaceMem;
        public bool NoRetry;

        public CommandClass Clone() {
            // A shallow copy; every field is a value type or an immutable string, so changing the
            // copy never changes the original.
            return (CommandClass) this.MemberwiseClone();
        }
    }
}
