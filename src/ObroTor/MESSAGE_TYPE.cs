/*
 * Message categories; NONE is zero and the default of unset fields.
 */
namespace ObroTor {
    public enum MESSAGE_TYPE 
    {
        NONE = 0,

        MESSAGE_SERVER_LOGIC = 1,

        MESSAGE_SERVER_API = 2,
    
    }

}
