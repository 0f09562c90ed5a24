/*
 * Declares two parameterless, void-returning delegate types, each usable as an event handler
 * signature.
 */
namespace ZenroNo {

    public delegate void FaceUserFormAcceptEvent();
    public delegate void FaceUserFormCancelEvent();

}
