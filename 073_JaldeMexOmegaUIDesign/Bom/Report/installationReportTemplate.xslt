<?xml version="1.0" encoding="utf-8"?>
<!-- The plainest installation (customer) report: the project, every room with its devices and
     their addresses, and the links with their group addresses, as a WPF flow document. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform"
                xmlns="http://schemas.microsoft.com/winfx/2006/xaml/presentation">
  <xsl:output method="xml" indent="yes" omit-xml-declaration="yes" />
  <xsl:template match="/report">
    <FlowDocument FontFamily="Arial" FontSize="12">
      <xsl:if test="metadata/entry[@key='logoPath']">
        <BlockUIContainer>
          <Image Width="120" HorizontalAlignment="Left" Source="{metadata/entry[@key='logoPath']}" />
        </BlockUIContainer>
      </xsl:if>
      <Paragraph FontSize="20"><xsl:value-of select="metadata/entry[@key='project']" /></Paragraph>
      <Paragraph><xsl:value-of select="metadata/entry[@key='company']" /></Paragraph>
      <xsl:apply-templates select="domain" />
      <Paragraph FontSize="16">Links</Paragraph>
      <xsl:for-each select="links/link">
        <Paragraph>
          <xsl:value-of select="@name" />
          <xsl:for-each select="groupAddress"><xsl:text> </xsl:text><xsl:value-of select="." /></xsl:for-each>
        </Paragraph>
      </xsl:for-each>
    </FlowDocument>
  </xsl:template>
  <xsl:template match="domain">
    <Paragraph FontSize="14"><xsl:value-of select="@name" /></Paragraph>
    <xsl:for-each select="device">
      <Paragraph Margin="20,0,0,0">
        <xsl:value-of select="@name" /><xsl:text> (</xsl:text><xsl:value-of select="@model" /><xsl:text>) </xsl:text><xsl:value-of select="@address" />
      </Paragraph>
    </xsl:for-each>
    <xsl:apply-templates select="domain" />
  </xsl:template>
</xsl:stylesheet>
