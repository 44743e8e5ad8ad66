/*
 * Sizes an image to keep its natural width-to-height ratio inside the layout's constraints,
 * filling whichever bounded dimension allows and deriving the other from that ratio.
 */
using Xamarin.Forms;

namespace TELSALIA.Core.Forms.Controls
{
    public class ImageFit : Image
    {
        protected override SizeRequest OnMeasure(double widthConstraint, double heightConstraint)
        {
            // Measures with no limits to get the image's natural size, which supplies the ratio
            // used below.
            SizeRequest request = base.OnMeasure(double.PositiveInfinity, double.PositiveInfinity);
            double aspectRatio = request.Request.Width / request.Request.Height;

            // NaN arises when both natural dimensions are zero, so the unconstrained measure is
            // returned unchanged.
            if (double.IsNaN(aspectRatio))
                return request;
            else
            {
                if (double.IsInfinity(heightConstraint))
                {
                    if (double.IsInfinity(widthConstraint))
                    {
                        // With neither dimension bounded, the natural size is used.
                        widthConstraint = request.Request.Width;
                        heightConstraint = request.Request.Height;
                    }
                    else
                    {
                        // Example: natural 200x100 with width 50 gives height 25.
                        heightConstraint = widthConstraint * request.Request.Height / request.Request.Width;
                    }
                }
                else if (double.IsInfinity(widthConstraint))
                {
                    widthConstraint = heightConstraint * request.Request.Width / request.Request.Height;
                }
                else
                {
                    double constraintRatio = widthConstraint / heightConstraint;
                    // Example: natural 200x100 (ratio 2) in 100x100 (ratio 1) is wider, so scale
                    // is 100/200 = 0.5, giving 100x50.
                    double scale = aspectRatio >= constraintRatio ? widthConstraint / request.Request.Width : heightConstraint / request.Request.Height;
                    widthConstraint = request.Request.Width * scale;
                    heightConstraint = request.Request.Height * scale;
                }

                request = new SizeRequest(new Size(widthConstraint, heightConstraint));

                return request;
            }
        }
    }
}
