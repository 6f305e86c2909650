/*
 * Declares UobjStatRecieverController as a class with no members.
 */
namespace Assets.Scripts.Controllers.UObjects
{
    public class UobjStatRecieverController
    {

    }

}
