/*
 * Builds the default chat settings: three minimum thresholds for being allowed to chat and a table
 * of ready-made phrases for each game. GetDefault creates a new ChatConfig, sets the thresholds,
 * then builds one phrase list per game inside a dictionary initializer and returns the object.
 * ChatContend reads the thresholds through GameManager.GameConfig.ChatConfig to word the
 * placeholder when chat registration is refused. Nothing is cached, so each call yields new,
 * independent lists.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Config
{
    /// <summary>
    /// Plain data holder with public fields and no validation; any field may be overwritten after
    /// GetDefault returns, and an instance made with new directly leaves ChatInGameContent null.
    /// </summary>
    public class ChatConfig
    {
        /// <summary>
        /// ChatContend does not compare anything against this value; it only inserts it into the
        /// refusal text for status -51, so changing it changes the wording the player sees.
        /// </summary>
        public long MinNormelorAllowChat;
        /// <summary>
        /// Held as a long like the other thresholds, so string concatenation prints it as a plain
        /// integer; the default 20 appears as 20 in the -511 message.
        /// </summary>
        public long MinVippointAllowChat;
        /// <summary>
        /// Appended directly after the level prompt for status -512, so a value of 5 would read as
        /// Level 5.
        /// </summary>
        public long MinLevelAllowChat;
        /// <summary>
        /// Canned phrases keyed by game. Each game gets its own List instance even where contents
        /// match, so editing one game's list leaves the others alone. A game absent from the table
        /// makes the indexer throw KeyNotFoundException, while TryGetValue returns false instead.
        /// </summary>
        public Dictionary<GameManager.EGame, List<string>> ChatInGameContent;
        /// <summary>
        /// Builds a new instance on every call, so a caller that mutates the result does not affect
        /// later defaults.
        /// </summary>
        public static ChatConfig GetDefault()
        {
            // The local is named after the type but only holds this new instance.
            var chatConfig = new ChatConfig();
            // MinNormelorAllowChat, MinVippointAllowChat and MinLevelAllowChat are shown to the
            // player in the placeholder text when registration fails with -51, -511 or -512.
            chatConfig.MinNormelorAllowChat = 0;
            // The default of 20 equals the literal that ChatContend.OnEnable compares
            // TotalVipPoint against; the two are not linked, so changing only this value changes
            // the -511 text but not when input is disabled on enable.
            chatConfig.MinVippointAllowChat = 20;
            // Zero lets any level pass; the -512 message would then ask for Level 0.
            chatConfig.MinLevelAllowChat = 0;
            // Initializer entries go through Dictionary.Add, so listing one EGame twice throws
            // ArgumentException when GetDefault runs. The numeric trailing comments count phrases
            // from 1, so the phrase marked 5 sits at index 4. Lengths differ: LIENG holds 12
            // phrases, BAUCUACO, POKER and XENG 15, the rest 14, so an index valid for one game
            // can be out of range for another. Every list shares its index 0 and index 4 phrases.
            // MAUBINH and BINH repeat XITO, TAIXIU repeats CATTEPATTUM, XOCDIA repeats TLMN and
            // XENG repeats POKER.
            chatConfig.ChatInGameContent = new Dictionary<GameManager.EGame, List<string>>
            {
                #region BAICAO
                 {
                    GameManager.EGame.BAICAO, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5
                        "Bài chán vãi",
                        "Quá ngon, quá nguy hiểm",
                        "Đánh biên đê",
                        "Góp gà ăn to nào",
                        "10 Át cụ",
                        "1 Tịt",
                        "5 Nửa đời",
                        "Phát lương",
                        "Cả làng sang tiền"
                    }
                },
                #endregion

                #region LIENG
                {
                    GameManager.EGame.LIENG, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",   // 5
                        "Bài chán vãi",
                        "Quá ngon, quá nguy hiểm",
                        "Ba  Tiên",
                        "Bù Cmnr!",          // 9
                        "5 Nửa đời",
                        "Phát lương",
                        "Cả làng sang tiền"     // 12
                    }
                },
                #endregion

                #region XITO
                {
                    GameManager.EGame.XITO, 
                        new List<string>()
                    {  
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5
                        "Xoắn gì, tố đi",
                        "Bao nhiêu cũng chơi",
                        "Quất thôi, sao phải xoắn",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Thêm tiền đi",
                        "hihi!",
                        "Hazzz!"
                    }
                },
                #endregion
                #region MAUBINH
                {
                    GameManager.EGame.MAUBINH, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5 
                        "Xoắn gì, tố đi",
                        "Bao nhiêu cũng chơi",
                        "Quất thôi, sao phải xoắn",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Thêm tiền đi",
                        "hihi!",
                        "Hazzz!"
                    }
                },
                #endregion
                #region CATTEPATTUM
                {
                    GameManager.EGame.CATTEPATTUM, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5 
                        "Thối heo rồi :(",
                        "Cóng đê",
                        "Quất thôi, sao phải xoắn",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Bài chán vãi",
                        "hihi!",
                        "Hazzz!" 
                    }
                },
                #endregion
                #region TLMN
                {
                    GameManager.EGame.TLMN, 
                    new List<string>()
                    {   
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5  
                        "Thắng cả làng",
                        "Cóng đê",
                        "Tứ quý đây",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Bài chán vãi",
                        "hihi!",
                        "Hazzz!"  
                    }
                },
                #endregion
                #region XOCDIA
                {
                    GameManager.EGame.XOCDIA, 
                    new List<string>()
                    {   
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5  
                        "Thắng cả làng",
                        "Cóng đê",
                        "Tứ quý đây",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Bài chán vãi",
                        "hihi!",
                        "Hazzz!"  
                    }
                },
                #endregion
                #region TAIXIU
                {
                    GameManager.EGame.TAIXIU, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5   
                        "Thối heo rồi :(",
                        "Cóng đê",
                        "Quất thôi, sao phải xoắn",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Bài chán vãi",
                        "hihi!",
                        "Hazzz!" 
                    }
                },
                #endregion
                #region BINH
                {
                    GameManager.EGame.BINH, 
                    new List<string>()
                    {
                        "Hellloooooo",
                        "Quit đây",
                        "Thank you vinamilk",
                        "Sorry baby",
                        "Nhanh lên ông ơi",  // 5   
                        "Xoắn gì, tố đi",
                        "Bao nhiêu cũng chơi",
                        "Quất thôi, sao phải xoắn",
                        "Hết xiền rùi",
                        "Hên vãi", // 10
                        "Quá nhọ",
                        "Thêm tiền đi",
                        "hihi!",
                        "Hazzz!" 
                    }
                },
                #endregion
                #region BAUCUACO
                {
                    GameManager.EGame.BAUCUACO, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Cứ từ từ!",                   //2
                        "Quá nhọ",
                        "Thắng vào mắt",
                        "Nhanh lên ông ơi",            //5                
                        "Sập dập mặt!",
                        "Đời quá đen",
                        "Làm giàu hơi khó",
                        "Hết xiền rùi",
                        "Hên vãi",                     //10
                        "Cảm ơn",
                        "OMG!",
                        "Rồng cuốn cmnr!",              //13
                        "hihi!",
                        "Hazzz!" 
                    }
                },
                #endregion
                #region POKER
                {
                    GameManager.EGame.POKER, 
                    new List<string>()
                    {  
                         "Hellloooooo",
                        "Ngon vãi",
                        "Bài đẹp vãi",
                        "Làm phát chống móm",
                        "Nhanh lên ông ơi",  // 5   
                        "Cảm ơn cưng nha",
                        "Thôi xong rồi T_T",
                        "Hạ đi nào",
                        "Móm cmnr",
                        "Hên vãi", //           10
                        "Đền làng đi",
                        "OMG!",
                        "Té đây!",
                        "hihi!",
                        "Hazzz!" 
                    }
                },
                #endregion
                #region XENG
                {
                    GameManager.EGame.XENG, 
                    new List<string>()
                    {  
                        "Hellloooooo",
                        "Ngon vãi",
                        "Bài đẹp vãi",
                        "Làm phát chống móm",
                        "Nhanh lên ông ơi",  // 5   
                        "Cảm ơn cưng nha",
                        "Thôi xong rồi T_T",
                        "Hạ đi nào",
                        "Móm cmnr",
                        "Hên vãi", //           10
                        "Đền làng đi",
                        "OMG!",
                        "Té đây!",
                        "hihi!",
                        "Hazzz!" 
                    }
                },
                #endregion
            };
            // The returned object holds the only references to the dictionary and its lists.
            return chatConfig;

        }
    }

}
