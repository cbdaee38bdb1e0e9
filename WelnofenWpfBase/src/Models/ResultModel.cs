/*
 * Generic result wrapper holding a success flag, a message and a value.
 */
namespace Welnofen.Wpf.Base.Models
{
    public class ResultModel<T>
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public T Value { get; set; }
    }
}
