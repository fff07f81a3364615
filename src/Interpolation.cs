/*
 * Fits a line through two points and evaluates it; a vertical pair leaves the caller's gradient
 * and intercept unchanged.
 */
namespace TorsaRo
{
    class Interpolation
    {
        public double Inter(double grad, double seg, double val)
        {
            return grad * val + seg;
        }
        public void GetGradSeg(CDoublePoint start, CDoublePoint end, ref double _grad, ref double _seg)
        {
            if  (start.x - end.x != 0)
            {
                _grad = (start.y - end.y) / (start.x - end.x);
                // Averages the two points' intercepts: (0,1) and (2,5) give grad 2 and seg 1.
                _seg = (start.y + end.y - _grad * (start.x + end.x)) / 2;
            }
        }
    }
}
