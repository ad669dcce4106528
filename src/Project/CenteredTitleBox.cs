/*
 * Title text box for slides that resizes itself whenever its text is assigned. It reports bold,
 * top-aligned, horizontally centred defaults, and its autofit is set to fit the text when it is
 * constructed.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using Zaldaren.Design;
using Zaldaren.Drawing;
using Zaldaren.Design.Shapes;


namespace Zaldaren.Quizmaker.Project
{
  [Serializable]
  public class CenteredTitleBox : Zaldaren.Design.Shapes.TextBox
  {
    public CenteredTitleBox(Slide slide)
      : base(slide)
    {
      this.Autofit = Zaldaren.Design.Shapes.Autofit.AutofitText;
    }
  
    public override string Text 
    {
      get
      {
        return base.Text;
      }
      set
      {
        base.Text = value;
        // Runs after the base has stored the new text, so the resize measures the new value.
        ResizeToFitText();
      }
    }

    public override Zaldaren.Drawing.VerticalAlign DefaultVerticalAlign
    {
      get
      {
        // Reading always yields Top, whatever was set; the setter only passes the value on to the
        // base.
        return Zaldaren.Drawing.VerticalAlign.Top;
      }

      set
      {
        base.DefaultVerticalAlign = value;
      }
    }

    public override Zaldaren.Drawing.HorizontalAlign DefaultHorizontalAlign
    {
      get
      {
        return Zaldaren.Drawing.HorizontalAlign.Center;
      }

      set
      {
        base.DefaultHorizontalAlign = value;
      }
    }

    public override FontStyle DefaultFontStyle
    {
      get
      {
        return FontStyle.Bold;
      }
      set
      {
        base.DefaultFontStyle = value;
      }
    }

    protected CenteredTitleBox(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
    }

  }
}
