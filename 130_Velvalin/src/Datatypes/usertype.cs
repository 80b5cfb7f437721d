/*
 * Byte-backed user roles; System and Admin set User.su in User.Create.
 */
namespace Velvalin.Datatypes
{
  public enum UserType: byte
  {
    Guest  = 0,
    Normal = 1,
    System = 2,
    Admin  = 3
  }
}
