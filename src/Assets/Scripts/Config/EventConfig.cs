/*
 * Supplies default event settings: five on/off flags for per-game events and two rule messages for
 * poker tournaments. GetDefault builds a fresh instance, sets each flag to false and fills both
 * rule strings, and GameConfig stores its result. The texts use Unity rich-text color tags and
 * "\n\r" line breaks, so a text component with rich text turned off would show the tags as literal
 * text.
 */
namespace Assets.Scripts.Config
{
    public class EventConfig
    {
        /// <summary>
        /// The constructor does no work. A bare new EventConfig() has all flags false through the
        /// field initializers, but both rule strings are null, unlike the result of GetDefault.
        /// </summary>
        public EventConfig()
        {
            
        }
        public bool EventTaiXiu = false;
        public bool EventHiLo = false;
        public bool EventPhucsinh = false;
        public bool EventBauCua = false;
        public bool EventMiniPoker = false;
        /// <summary>
        /// These two are properties with no initializer, so they are null until GetDefault or a
        /// caller sets them.
        /// </summary>
        public string PokerTourEventRule {get;set;}
        public string PokerTourJackpotRule { get; set; }
        public static EventConfig GetDefault()
        {
            var objEventConfig = new EventConfig();
            // These assignments restate the false initializers, so the flags come out the same
            // either way. Changing a default only in the initializers would not change what
            // GetDefault returns.
            objEventConfig.EventTaiXiu = false;
            objEventConfig.EventHiLo = false;
            objEventConfig.EventPhucsinh = false;
            objEventConfig.EventBauCua = false;
            objEventConfig.EventMiniPoker = false;

            // The text is one string built by concatenation: "\n\r" breaks lines and <color=...>
            // tags tint the headings. Each opening tag here is closed by a matching </color>,
            // which an edit should preserve.
            objEventConfig.PokerTourEventRule = "<color=yellow>1. Sự kiện: “Đua Top” của giải đấu Poker \n\r"
                                                + "2. Thời gian:</color> \n\r"
                                                + "Từ ngày 04/03/2017 đến hết ngày 02/04/2017 \n\r"
                                                + "Giải hàng ngày: từ 0h00 đến 23h59 PM từ ngày 04/03/2017 đến hết ngày 02/04/2017 \n\r"
                                                + "Giải chung cuộc: từ 0h00 ngày 01/03/2017 đến 23h59 ngày 31/03/2017 \n\r"
                                                + "\n\r<color=yellow>3. Đối tượng tham gia</color> \n\r"
                                                + "Áp dụng cho tất cả người chơi giải đấu poker tournament bằng đồng Normelor trên cổng portal.example. \n\r"
                                                + "\n\r<color=yellow>4. Thể lệ:</color> \n\r"
                                                + "Trong suốt thời gian diễn ra sự kiện, người chơi tham gia giải đấu poker bằng đồng Normelor và "
                                                + "có trong top bảng xếp hạng ngày và tháng sẽ có cơ hội nhận được nhiều giải thưởng Normelor có giá trị và đặc biệt "
                                                + "là <color=#00ffff> 1 giải Honda SH 150 ABS</color> \n\r"
                                                + "Giải hàng ngày: từ 0h00 đến 23h59 PM từ ngày 04/03/2017 đến hết ngày 02/04/2017 \n\r"
                                                + "- Xếp hạng ngày: lấy 3 kết quả điểm (Score) cao nhất trong ngày và tính từ 0h00 đến 23h59 \n\r"
                                                + "Giải chung cuộc: từ 0h00 ngày 01/03/2017 đến 23h59 ngày 31/03/2017 \n\r"
                                                + " - Xếp hạng chung cuộc: lấy 20 kết quả điểm (Score) cao nhất trong tháng 3(bảng xếp hạng tháng 3) \n\r"
                                                + "<color=yellow>5. Tiêu chí xếp hạng</color> \n\r"
                                                + " - Có số điểm Score ngày hoặc tháng cao nhất trong top bảng xếp hạng ngày và chung cuộc \n\r"
                                                + "- Thời gian đạt điểm sẽ được ưu tiên hơn\n\r";

            // Same format as the event rule; the #00ffff color highlights the winning hand's name
            // in two places.
            objEventConfig.PokerTourJackpotRule = "- Người chơi khi đủ điều kiện trúng Jackpot sẽ nhận được giá trị giải thưởng tương ứng với "
                                                  + "mệnh giá phòng mình đang tham gia ngay khi kết thúc ván đấu.\n\r"
                                                  + "- Giá trị Jackpot người chơi nhận được là độc lập.\n\r"
                                                  + "- Điều kiện trúng Jackpot sẽ thay đổi theo từng game mà người chơi lựa chọn:\n\r"
                                                  + "- Người chơi có bộ bài <color=#00ffff>“Thùng phá sảnh có J” </color>  mạnh nhất "
                                                  + "sẽ nhận được jackpot nếu tham gia hết ván đấu và đến khi lá bài được mở ra.\n\r"
                                                  + "- Trường hợp có nhiều người trong bàn cùng chung bộ bài <color=#00ffff>“Thùng phá sảnh có J”</color>"
                                                  + " tiền thường sẽ chia đều cho số người trúng.\n\r";
            
            // Each call returns a new instance, so changing one result does not affect another.
            return objEventConfig;
        }
    }
}
