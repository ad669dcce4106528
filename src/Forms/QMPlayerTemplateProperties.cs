/*
 * Supplies the quiz-specific player template editor and its live preview. The properties class
 * adds five tabs and creates the preview. The preview builds SmoothFrameXml output, passes the
 * point-value, cumulative-score and nav-panel flags to the Flash movie, and rewrites the frame
 * content from the template. For a nav pane, the numbering style yields text containing the
 * &_CurNavIndex; and &_NavCount; tokens. That text is shown in the pane when the panel is on.
 * Otherwise the pane is disabled and a separate question-number control carries the text.
 */
using System;

namespace Zaldaren.Quizmaker.Forms
{
  using System.Windows.Forms;

  using Zaldaren.Chico;
  using Zaldaren.Design.UI.PlayerTemplate;
  using Zaldaren.Design.Publish.Player;
  using Zaldaren.Quizmaker;
  using Zaldaren.Quizmaker.Project;
  using Zaldaren.Resources;
  using Zaldaren.Windows.Forms;

	public class QMPlayerTemplateProperties: PlayerTemplateProperties
	{
    public QMPlayerTemplateProperties()
    {
    }

    /// <summary>
    /// The tabs are added in this sequence, each with the same template and spelling block, and
    /// each with an empty string and null in the same two slots.
    /// </summary>
    protected override void LoadTabs(Zaldaren.Windows.Forms.Spelling.IBlock spellingBlock)
    {
      // Add the tabs
      AddTab( "Layout", typeof( QMLayoutTab ), typeof( Tab ), StockResources.GetImage( StockImages.PlayerProperties16 ),
        "", null, template, spellingBlock );
      AddTab( "Navigation", typeof( QMNavigationTab), typeof( Tab ), StockResources.GetImage( StockImages.Stack16 ),
        "", null, template, spellingBlock );
      AddTab( "Text Labels", typeof( TextLabelsTab ), typeof( Tab ), StockResources.GetImage( StockImages.Text16 ),
        "", null, template, spellingBlock );
      AddTab( "Colors and Effects", typeof( QMColorsTab ), typeof( Tab ), StockResources.GetImage( StockImages.Color16 ),
        "", null, template, spellingBlock );
      AddTab( "Other", typeof( OtherTab), typeof( Tab ), StockResources.GetImage( StockImages.Other16 ),
        "", null, template, spellingBlock );
    }

    protected override PlayerTemplatePreview CreateTemplatePreviewInstance()
    {
      return new QMPlayerTemplatePreview();
    }
	}

  public class QMPlayerTemplatePreview : PlayerTemplatePreview
  {
    protected override PlayerXml CreatePlayerXmlInstance( PlayerTemplatePublishContent contentProvider )
    {
      return new SmoothFrameXml( contentProvider );
    }

    public override void SetFlashVariables( AxShockwaveFlashObjects.AxShockwaveFlash swf, PlayerTemplate playerTemplate, String colorsXml )
    {
      // Call base first, which sets all the content and colors, etc.
      base.SetFlashVariables (swf, playerTemplate, colorsXml);

      // Before we call EnableContents on our content, we need to set our custom properties.
      QMPlayerTemplate template = playerTemplate as QMPlayerTemplate;

      // Set the content vars
      EnableFrameControl(swf, "question_points", template.DisplayQuestionPointValue);
      EnableFrameControl(swf, "cum_score", template.DisplayQuestionCumulativeScore);
      EnableFrameControl(swf, "navpane", template.DisplayNavPanel);
    }

    public override void EnableFrameContent( IPublishService service, ccContent content, PlayerTemplate playerTemplate )
    {
      // Call base first
	    base.EnableFrameContent (service, content, playerTemplate);

      // Now we want to turn off the NAv panel and show the old Question X of Y...
      QMPlayerTemplate template = playerTemplate as QMPlayerTemplate;

      // The question-number control is added only after the loop, so the Controls collection is
      // not changed while foreach walks it. If several nav panes exist with the panel off, only
      // the last one's control is kept.
      ccQuestionNumber questionNumberContent = null;

      foreach ( ccFrameControl control in content.Display.Frame.Controls )
      {
        if ( control is ccNavPane )
        {
          string text = string.Empty;

          // Take questionXofY as an example: the text is the question label, then " &_CurNavIndex;
          // ", then the of-label, then " &_NavCount;", with the tokens left as they are. A style
          // not listed leaves the text empty.
          switch ( template.QuestionNumberingStyle )
          {
            case QuestionNumberingStyle.none:
              text = template.GetTemplateString( PlayerTemplateStrings.Information );
              break;
            case QuestionNumberingStyle.questionX:
              text = template.GetTemplateString( PlayerTemplateStrings.QuestionLabel ) + " &_CurNavIndex;";
              break;
            case QuestionNumberingStyle.questionXofY:
              text = template.GetTemplateString( PlayerTemplateStrings.QuestionLabel ) + " &_CurNavIndex; ";
              text = text + template.GetTemplateString( PlayerTemplateStrings.OfLabel ) + " &_NavCount;";
              break;
            case QuestionNumberingStyle.X:
              text = "&_CurNavIndex;";
              break;
            case QuestionNumberingStyle.XofY:
              text = "&_CurNavIndex; ";
              text = text + template.GetTemplateString( PlayerTemplateStrings.OfLabel ) + " &_NavCount;";
              break;
          }

          // When the panel is on, the pane stays enabled. Its points options follow the template
          // flags, and it takes the numbered text.
          if ( template.DisplayNavPanel )
          {
            ccNavPane navpane = control as ccNavPane;
            navpane.BlankSlideText = template.GetTemplateString( PlayerTemplateStrings.QuestionLabel );
            navpane.PointsAwarded.Enabled = template.DisplayNavPanelPointsAwarded;
            navpane.QuestionPoints.Enabled = template.DisplayNavPanelPointValue;

            navpane.Text = text; 

            // Check the styles

            if ( !template.DisplayNavPanelIcons )
            {
              // Icons are only ever switched off here, never on, so the pane's own default applies
              // when the flag is set.
              navpane.Icons.Enabled = false;
            }
                                    
          }
          else
          {
            // When the panel is off, the pane is disabled. The text is then carried by a new
            // question-number control, but only when the style is not none.
            control.Enabled = false;
            if ( template.QuestionNumberingStyle != QuestionNumberingStyle.none )
            { 
              questionNumberContent = new ccQuestionNumber( true, text );
            }          
          }
        }
      }

      if ( questionNumberContent != null )
      {
        content.Display.Frame.Controls.Add( questionNumberContent );
      }

      // A hidden title is blanked to an empty string rather than removed from the content.
      if ( !template.DisplayQuizTitle )
      {
        content.Title = string.Empty;
      }
    }
  }
}
